/*
 * Pulses the scale around its starting value. With the defaults it swings from 0.8 to 1.2 times
 * that value, about every 0.42 seconds.
 */
using UnityEngine;
public class WobbleText : MonoBehaviour {
    public float wobbleAmount = 0.2f;
    public float wobbleSpeed = 15f;
    private float counter;
    public Vector3 startScale;
    private void Start() {
        startScale = transform.localScale;
    }
    private void Update() {
        counter += Time.deltaTime * wobbleSpeed;
        transform.localScale = startScale * (1f + Mathf.Sin(counter)* wobbleAmount);
    }
}
