/*
 * Recolours a character once in Awake. It walks every enabled child renderer and compares each
 * material slot's name, ignoring case, with five reference materials. A match is swapped for the
 * player's clothes colour or for a random skin or hair variant. Any other slot keeps its own
 * material.
 */
using UnityEngine;
public class CharacterColours : MonoBehaviour {
    public int playerIndex = -1;
    public Material[] clothes1Materials;
    public Material[] clothes2Materials;
    public Material[] skinMaterials;
    public Material[] hair1Materials;
    public Material[] hair2Materials;
    public Material currentClothes1Material;
    public Material currentClothes2Material;
    public Material currentSkinMaterial;
    public Material currentHair1Material;
    public Material currentHair2Material;
    private void Awake() {
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        // One random index serves both hair arrays. It is bounded by hair1Materials, so
        // hair2Materials needs at least as many entries or indexing it can fail.
        int randomHairMaterial = Random.Range(0,hair1Materials.Length);
        int randomSkinMaterial = Random.Range(0,skinMaterials.Length);
        foreach(Renderer renderer in renderers){
          if(renderer.enabled){
              // A null slot is skipped and stays null in the new array.
              Material[] materials = new Material[renderer.sharedMaterials.Length];
              for(int i=0;i<renderer.sharedMaterials.Length;i++){
                  if(renderer.sharedMaterials[i]==null){
                      continue;
                  }else if(renderer.sharedMaterials[i].name.ToLower() == currentClothes1Material.name.ToLower()){
                      // Both clothes arrays are indexed by playerIndex, so it must be a valid
                      // index into both before Awake runs.
                      materials[i] = clothes1Materials[playerIndex];
                  }else if(renderer.sharedMaterials[i].name.ToLower() == currentClothes2Material.name.ToLower()){
                      materials[i] = clothes2Materials[playerIndex];
                  }else if(renderer.sharedMaterials[i].name.ToLower() == currentSkinMaterial.name.ToLower()){
                      materials[i] = skinMaterials[randomSkinMaterial];
                  }else if(renderer.sharedMaterials[i].name.ToLower() == currentHair1Material.name.ToLower()){
                      materials[i] = hair1Materials[randomHairMaterial];
                  }else if(renderer.sharedMaterials[i].name.ToLower() == currentHair2Material.name.ToLower()){
                      materials[i] = hair2Materials[randomHairMaterial];
                  }else{
                      materials[i] = renderer.sharedMaterials[i];
                  }
              }
              // The whole rebuilt array is assigned in one step.
              renderer.sharedMaterials = materials;
          }
        }
    }
}
