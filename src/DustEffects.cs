/*
 * Offers a static call that emits dust particles from one legacy particle emitter. The emitter is
 * registered in Start, so CreateDust relies on Start having run. The last instance started is the
 * one used.
 */
using UnityEngine;
public class DustEffects : MonoBehaviour {
    protected static DustEffects instance;
    protected ParticleEmitter particleEmitter;
    public Color color;
    private void Start() {
        instance = this;
        particleEmitter = GetComponent<ParticleEmitter>();
    }
    public static void CreateDust(Vector3 origin, float radius, int count, float force, Vector3 velocity){
        for(int i=0;i<count;i++){
            // The same random vector sets both the offset and the extra velocity, so each particle
            // moves away from the origin. Size and energy are picked at random between the
            // emitter's limits.
            Vector3 insideUnitSphere = Random.insideUnitSphere;
            Vector3 position = origin + insideUnitSphere * radius;
            instance.particleEmitter.Emit(position, velocity + force*insideUnitSphere, Mathf.Lerp(instance.particleEmitter.minSize, instance.particleEmitter.maxSize, Random.value), Mathf.Lerp(instance.particleEmitter.minEnergy, instance.particleEmitter.maxEnergy, Random.value), instance.color);
        }
    }
}
