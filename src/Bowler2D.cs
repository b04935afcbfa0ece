using UnityEngine;
public class Bowler2D : Player2D{
    public Transform armTransform;
    public Ball2D ball;
    public float spinAmount;
    public float randomBounceTorque = 2f;
    public float bounceForce = 10f;
    public float armRotateSpeed = 10f;
    public Transform ballDummy;
    public Transform umbrella;
    public SoundHolder soundHolder;
    protected override void Start()
    {
        base.Start();
        // Hide the dummy ball in the start
        Renderer ballDummyRenderer = ballDummy.GetComponent<Renderer>();
        // ballDummy must have a Renderer.
        ballDummyRenderer.enabled = false;
    }
    /// <summary>
    /// Torque is uniform in [-randomBounceTorque, randomBounceTorque), given at once as an impulse.
    /// </summary>
    protected override void PressKey()
    {
        base.PressKey();
        // Add some randomness to bounce
        rigidbody.AddTorque(Random.value * randomBounceTorque * 2f - randomBounceTorque, ForceMode2D.Impulse);
        // Add a bounce
        rigidbody.AddForce(new Vector2(0f,bounceForce), ForceMode2D.Impulse);
    }
    protected override void ReleaseKey()
    {
        base.ReleaseKey();
        // Throw the ball
        if(ball != null){
            // Spin sign follows the bowler's side of x = 0.
            ball.ReleaseBall(spinAmount * Mathf.Sign(transform.position.x));
            // Clearing the reference makes the throw happen at most once.
            ball = null;
            Sound.GetInstance().PlaySoundEffect(soundHolder.ballThrow, 0.5f);
        }
    }
    
    protected override void HoldKey()
    {
        base.HoldKey();
        // Spin the arm faster
        armTransform.Rotate(0f,0f, armRotateSpeed * t, Space.Self);
    }

    public void PlayInRain(){
        umbrella.gameObject.SetActive(true);
    }
}
