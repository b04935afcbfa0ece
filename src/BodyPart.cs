/*
 * Gives a body part a push when something hits it harder than knockVelocityThreshold, but only if
 * the other body carries a Ball component. The push follows the ball's own current speed, and the
 * linked upright force is paused for 2.36 seconds.
 */
using UnityEngine;
public class BodyPart : MonoBehaviour {
    protected Rigidbody rigidbody;
    public float knockVelocityThreshold = 10f;
    public CharacterUpright disableUpright;
    private void Start() {
        rigidbody = GetComponent<Rigidbody>();
    }
    private void OnCollisionEnter(Collision collision) {
        // The check is strictly greater than, so a hit at exactly the threshold does nothing.
        if( collision.relativeVelocity.magnitude > knockVelocityThreshold){
            if(collision.rigidbody!=null){
                // Check if attached to ball
                Ball ball = collision.rigidbody.GetComponent<Ball>();
                // The impulse is twice whatever GetCurrentSpeed returns, not the collision's
                // relative velocity, so a ball speed of (5,0,0) pushes with (10,0,0).
                if(ball!=null){
                  // Incoming ball velocity
                  Vector3 ballSpeed = ball.GetCurrentSpeed();
                  // Push the neck forward
                  rigidbody.AddForce(ballSpeed * 2f, ForceMode.Impulse);
                  // Disable uprite animation
                  if(disableUpright != null){
                      disableUpright.DisableTemporarily(2.36f);
                  }
                }
            }
        }
    }
}
