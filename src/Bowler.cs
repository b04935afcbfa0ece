/*
 * Drives a bowler from the key events of Player. Pressing the key gives the body a random spin and
 * an upward bounce, and makes the arm go heavy. Holding it slides the body forward and spins the
 * arm harder. Releasing it throws the held ball and puts the arm springs back. The joint drives
 * are cached in Start and then edited and written back in each handler.
 */
using UnityEngine;
public class Bowler : Player{
    public Transform armTransform;
    public Rigidbody armBody;
    public Ball ball;
    public float spinAmount;
    public float randomBounceTorque = 2f;
    public float bounceForce = 10f;
    public Transform ballDummy;
    public Transform umbrella;
    public SoundHolder soundHolder;
    public ConfigurableJoint foreArmJoint;
    protected JointDrive foreArmJointDrive;
    public ConfigurableJoint upperArmJoint;
    protected JointDrive upperArmJointDrive;
    public float armRotateSpeed = 10f;
    public float maxArmRotateSpeed = 10f;
    public float armRotateIncrement = 10f;
    public CharacterMaintainHeight foreArmMaintainHeight;
    public float advanceForce = 3f;

    public Transform neckMesh;
    public Transform hairHolder;
    protected override void Start()
    {
        // JointDrive is a struct, so these fields are copies. Each change below has to be assigned
        // back to the joint before it takes effect.
        foreArmJointDrive = foreArmJoint.angularXDrive;
        upperArmJointDrive = upperArmJoint.angularXDrive;
        base.Start();
        // Hide the dummy ball in the start
        Renderer ballDummyRenderer = ballDummy.GetComponent<Renderer>();
        if(ballDummyRenderer != null){
            ballDummyRenderer.enabled = false;
        }
    }
    protected override void PressKey()
    {
        base.PressKey();
        // Add some randomness to bounce
        rigidbody.AddTorque(new Vector3(0f, 0f, Random.value * randomBounceTorque * 2f - randomBounceTorque), ForceMode.Impulse);
        // Add a bounce
        rigidbody.AddForce(new Vector2(0f,bounceForce), ForceMode.Impulse);
        // Make arm go heavy
        foreArmJointDrive.positionSpring = 80;
        foreArmJoint.angularXDrive = foreArmJointDrive;
        // A zero spring on the upper arm lets it swing freely while the forearm keeps a stiffer
        // spring of 80.
        upperArmJointDrive.positionSpring = 0;
        upperArmJoint.angularXDrive = upperArmJointDrive;
        foreArmMaintainHeight.enabled = false;
    }
    protected override void ReleaseKey()
    {
        base.ReleaseKey();
        // Throw the ball
        if(ball != null){
            // The spin sign comes from the bowler's side of the field. With spinAmount 4 and x at
            // -3, the ball gets -4.
            ball.ReleaseBall(spinAmount * Mathf.Sign(transform.position.x));
            // Clearing the reference makes later releases skip the throw and the sound.
            ball = null;
            Sound.GetInstance().PlaySoundEffect(soundHolder.ballThrow, 0.5f);
        }
        // Normalize arm speed
        foreArmJointDrive.positionSpring = 2;
        foreArmJoint.angularXDrive = foreArmJointDrive;
        upperArmJointDrive.positionSpring = 2;
        upperArmJoint.angularXDrive = upperArmJointDrive;
        foreArmMaintainHeight.enabled = true;
    }
    
    protected override void HoldKey()
    {
        base.HoldKey();
        // Auto slide forward
        rigidbody.AddForce(new Vector3(advanceForce * Time.fixedDeltaTime, 0, 0), ForceMode.Impulse);
        // Spin the arm faster
        armBody.AddTorque(new Vector3(0, 0, armRotateSpeed * Time.fixedDeltaTime), ForceMode.Impulse);
        // The speed grows away from zero and keeps its sign. It is then clamped to
        // maxArmRotateSpeed. With the defaults, 10 plus 10 × 0.02 gives 10.2, which is clamped
        // back to 10. Nothing here resets it on release.
        armRotateSpeed += armRotateIncrement * Time.fixedDeltaTime * Mathf.Sign(armRotateSpeed);
        if(Mathf.Abs(armRotateSpeed) > maxArmRotateSpeed){
          armRotateSpeed = maxArmRotateSpeed * Mathf.Sign(armRotateSpeed);
        }
    }

    public void PlayInRain(){
            umbrella.gameObject.SetActive(true);
    }
}
