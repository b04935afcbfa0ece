/*
 * Keeps a shared list of catchers. A ball counts as caught by the first catcher close enough to it
 * in the x and y plane.
 */
using UnityEngine;
using System.Collections.Generic;

public class Catcher : MonoBehaviour{
    protected static List<Catcher> instances = new List<Catcher>();
    public float range = 0.6f;
    /// <summary>
    /// Every Awake empties the shared list and every Start adds to it.
    /// </summary>
    private void Awake(){
        instances.Clear();
    }
    private void Start(){
        instances.Add(this);
    }
    public static bool TryCatch(Transform ballTransform, float ballExtraSize){
        foreach(Catcher instance in instances){
          if(instance != null){
              // Z is ignored. With range 0.6 and extra size 0.1, a ball 0.65 away is caught and
              // parented to that catcher.
              if((new Vector2(ballTransform.position.x, ballTransform.position.y) - new Vector2(instance.transform.position.x, instance.transform.position.y)).magnitude < instance.range + ballExtraSize){
                ballTransform.parent = instance.transform;
                return true;
              }
          }
        }
        return false;
    }
}
