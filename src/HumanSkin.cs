/*
 * Applies a skin material to a player's renderers at start. The choice goes through a static table
 * of 100 random indices that the first instance fills and later instances reuse.
 */
using UnityEngine;

public class HumanSkin : MonoBehaviour {
	
	protected Player player;
	
	public Renderer[] skinRenderers;
	public Material[] skinMaterials;
	
	protected static int[] skinIds;
	
	protected int playerNum=-1;
	
	protected int lastPlayerInningsCount=-1;
	
	void Start(){
		if(skinIds==null){
			skinIds=new int[100];
			for(int i=0;i<skinIds.Length;i++){
				skinIds[i]=Random.Range(0,skinMaterials.Length);
			}
		}
		
		player=GetComponent<Player>();
		playerNum=player.playerNum;
		
		int playerInningsCount=GameController.GetInningsCount(playerNum);
	
		// Player 1 in innings 3 reads slot (1*50+3)%100 = 53.
		Material skinMaterial=skinMaterials[skinIds[(playerNum*50+playerInningsCount)%skinIds.Length]];
		
		SetSkin(skinMaterial);

	}
	
	public virtual void SetSkin(Material skinMaterial){
		
		foreach (Renderer r in skinRenderers) {
			r.sharedMaterial=skinMaterial;
		}
	}
}
