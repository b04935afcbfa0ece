// Stand-in for the game engine: cameras, renderers, materials, text and particles. Nothing is drawn;
// each keeps the values the scripts set and read.
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object { }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => World.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>An orthographic camera looking down z, over Screen.width and Screen.height.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3((offset.x / halfWidth + 1) * Screen.width / 2, (offset.y / halfHeight + 1) * Screen.height / 2, offset.z);
        }
    }

    public class Renderer : Behaviour
    {
        public Material[] sharedMaterials = new Material[1];
        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set => sharedMaterials = new[] { value };
        }
    }

    public class TrailRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleEmitter : Behaviour
    {
        public float minSize = 0.1f, maxSize = 0.2f, minEnergy = 0.5f, maxEnergy = 1f;
        /// <summary>How many particles Emit has made.</summary>
        public int particleCount;

        public void Emit(Vector3 position, Vector3 velocity, float size, float energy, Color color) => particleCount++;
    }
}
