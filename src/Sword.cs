/*
 * When a rigidbody with a Knight on it or a parent hits this object, passes the impact speed to
 * BecomeKnighted.
 */
using UnityEngine;

public class Sword : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if(collision.rigidbody != null)
        {
            Knight k = collision.rigidbody.GetComponentInParent<Knight>();
            if(k != null)
            {
                Debug.Log("Knight ! ");
                k.BecomeKnighted(collision.relativeVelocity.magnitude);
            }
        }
    }
}
