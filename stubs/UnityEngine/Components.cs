// Stand-in for Unity's Camera, RectTransformUtility, Renderer/MeshRenderer, Material, Shader, Font
// and ParticleSystem (engine not available here): the values scripts set and read; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1f);
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize = 5f;

        // The enabled camera on an object tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var root in EngineHost.RootObjects)
                    foreach (var cam in root.GetComponentsInChildren<Camera>())
                    {
                        if (!cam.enabled) continue;
                        if (cam.gameObject.tag == "MainCamera") return cam;
                        if (first == null) first = cam;
                    }
                return first;
            }
        }

        // A plain orthographic projection: the camera's view (orthographicSize high) fills its rect of the screen.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = Screen.width * rect.width, h = Screen.height * rect.height;
            float pixelsPerUnit = h / (2f * orthographicSize);
            return new Vector3(Screen.width * rect.x + w / 2f + local.x * pixelsPerUnit,
                Screen.height * rect.y + h / 2f + local.y * pixelsPerUnit, local.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [System.NonSerialized] Material instance;

        // Reading gives this renderer its own copy of the shared material, made on first access.
        public Material material
        {
            get
            {
                if (sharedMaterial == null) return null;
                if (instance != sharedMaterial) instance = sharedMaterial = new Material(sharedMaterial);
                return instance;
            }
            set { instance = sharedMaterial = value; }
        }

        public Material[] materials { get { var m = material; return m == null ? new Material[0] : new[] { m }; } }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name; Unity returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader) { name = shader != null ? shader.name : ""; colors["_Color"] = Color.white; }
        public Material(Material source) { name = source.name + " (Instance)"; foreach (var p in source.colors) colors[p.Key] = p.Value; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : default(Color); }
    }

    public class Font : Object { }

    public class ParticleSystem : Component
    {
        [field: System.NonSerialized] public int particleCount { get; private set; }
        /// <summary>
        /// The count only grows here because particles never die; in Unity, particleCount is the
        /// number of live particles.
        /// </summary>
        public void Emit(int count) { particleCount += count; }
    }
}
