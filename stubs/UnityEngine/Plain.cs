// Stand-in for the Unity engine (UnityEngine): plain components and assets (camera, renderer,
// light, audio, text mesh, textures, fonts, clips). Nothing is drawn or played.
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Material : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Light : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Looks straight down: a screen point is the camera's x and z, PixelsPerUnit pixels a unit, from the screen's centre.</summary>
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 20f;
        static Camera cached;

        public static Camera main
        {
            get
            {
                if (cached == null || !cached.gameObject.activeInHierarchy || !cached.CompareTag("MainCamera"))
                    cached = Engine.ActiveObjects().Where(g => g.tag == "MainCamera")
                        .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
                return cached;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * PixelsPerUnit, Screen.height / 2f + (p.z - c.z) * PixelsPerUnit, c.y - p.y);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (s.x - Screen.width / 2f) / PixelsPerUnit, c.y, c.z + (s.y - Screen.height / 2f) / PixelsPerUnit), Vector3.down);
        }
    }
}
