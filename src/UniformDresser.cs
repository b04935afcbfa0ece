using UnityEngine;

public class UniformDresser : MonoBehaviour
{
    public Material team1Uniform;
    public Material team2Uniform;
	
	// Use this for initialization
	void Start ()
    {
        Player player = GetComponent<Player>();
        // Player number 0 gets the team 1 uniform and every other number gets team 2.
        if (player.playerNum == 0)
        {
            player.ChangeUniform(team1Uniform);
        }
        else
        {
            player.ChangeUniform(team2Uniform);    
        }
	}
	
	// Update is called once per frame
	void Update ()
    {	
	}
}
