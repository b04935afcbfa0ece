using UnityEngine;
public class BatsmanHead : MonoBehaviour{
    public GameObject helmetObject;
    public GameObject headWithHelmet;
    public GameObject[] headWithoutHelmet;
    public GameObject hairHolder;
    public bool knockedOffHelmet;
    protected Rigidbody rigidbody;
    public CharacterUpright uprightForce;
    public float knockOffHelmetThresholdVelocity = 8f;
    private void Start() {
        headWithHelmet.SetActive(true);
        foreach(GameObject go in headWithoutHelmet){
          go.SetActive(false);
        }
        rigidbody = GetComponent<Rigidbody>();
    }
    private void OnCollisionEnter(Collision collision) {
        // Reacts only to the first hit at or above the threshold, because knockedOffHelmet is then
        // set.
        if(knockedOffHelmet == false){
            if(collision.relativeVelocity.magnitude >= knockOffHelmetThresholdVelocity){
                // Get direction knockoff helmet
                Vector3 helmetKnockDirection = -headWithHelmet.transform.right;
                // Activate helmet rigidbody
                Rigidbody helmetRigidbody = helmetObject.AddComponent<Rigidbody>();
                // The helmet is detached so its new rigidbody moves independently of the head.
                helmetObject.transform.parent = null;
                helmetRigidbody.mass = 0.6f;
                helmetRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
                // The helmet stays on its z plane and can only rotate about z.
                helmetRigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                // Hair moves beside the head under the same parent and copies the head's local
                // scale.
                hairHolder.transform.parent = transform.parent;
                hairHolder.transform.localScale = transform.localScale;
                // Swap to the head without helmet
                headWithHelmet.SetActive(false);
                foreach(GameObject go in headWithoutHelmet){
                  go.SetActive(true);
                }
                helmetObject.SetActive(false);
                helmetObject.SetActive(true);
                // Clamp helmet knock off
                Vector3 directionalNormal = collision.relativeVelocity;
                if(directionalNormal.y<0){
                    directionalNormal.y = 0;
                }
                // The impulse is applied 2 units up in helmet space. It is 15% of the hit
                // velocity with no downward part, plus 2 along the head's -right, plus 4.5 up. A
                // hit at (10,0,0) gives 1.5 along x before the other terms.
                helmetRigidbody.AddForceAtPosition(directionalNormal * 0.15f + helmetKnockDirection * 2f + Vector3.up * 4.5f, helmetObject.transform.TransformPoint( Vector3.up * 2f), ForceMode.Impulse);
                // The head is pushed by twice the relative velocity.
                rigidbody.AddForce(collision.relativeVelocity * 2f, ForceMode.Impulse);
                if(uprightForce != null){
                    uprightForce.DisableTemporarily(2.36f);
                }
                // Script off
                knockedOffHelmet = true;

                // Now get rid of ball collider
                if(collision.rigidbody!=null){
                    // Check if attached to ball
                    Ball ball = collision.rigidbody.GetComponent<Ball>();
                    if(ball!=null){
                        // The ball moves to the "BallFree" layer only when the helmet comes off.
                        ball.gameObject.layer = LayerMask.NameToLayer("BallFree");
                    }
                }
            }
        }
    }
}
