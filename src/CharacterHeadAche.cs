/*
 * Reacts to hits on a character's head. Once noseBleed is active, every later collision is
 * ignored, so it acts as a once-only flag. A fast enough ball can also score a headshot and end
 * the round.
 */
using UnityEngine;
public class CharacterHeadAche : MonoBehaviour{
    public GameObject noseBleed;
    public SoundHolder soundHolder;
    private void OnCollisionEnter(Collision collision) {
        if(!noseBleed.activeSelf){
            if(collision.gameObject.CompareTag("Ball")){
                Vector3 relativeVelocity = collision.relativeVelocity;
                // Ball hits at speed 4 or less have no effect.
                if(relativeVelocity.magnitude > 4){
                    if(collision.rigidbody!=null){
                        Ball ball = collision.rigidbody.GetComponent<Ball>();
                        // A headshot needs a ball with no ground bounce since the bat, or any ball
                        // over 15. A ball at 12 after one bounce only causes the nose bleed.
                        if((ball != null && ball.grounBouncesAfterBat < 1) || collision.relativeVelocity.magnitude > 15){
                            noseBleed.SetActive(true);
                            GameController.SetBackgroundRed();
                            GameController.ScorePoints(5);
                            ResultText.ShowResultSlow("HEADSHOT");
                            GameController.BallOutOfBounds();
                            // Restart round in two seconds
                            GameController.ForceRestartRound(2f);
                            // Random.Range with integer bounds excludes the upper one, so the clap
                            // sound is index 2 or 3.
                            Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[2 + Random.Range(0,2)], 0.75f);
                        }else{
                            // No score but still dizzy
                            noseBleed.SetActive(true);
                        }
                    }
                }
            }
            // A bat hit only bleeds, with no score, and only above 10.
            if(collision.gameObject.CompareTag("Bat")){
                if(collision.relativeVelocity.magnitude > 10){
                    noseBleed.SetActive(true);
                }
            }
        }
    }
}
