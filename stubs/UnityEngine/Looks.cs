// Stand-in for the engine's sound, rendering and video components and the camera. Nothing is drawn
// or heard: they keep their state. The camera projects points onto Screen.width x Screen.height.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        /// <summary>
        /// isPlaying stays true until Stop, whereas Unity's turns false when a non-looping clip
        /// ends.
        /// </summary>
        public void Play() => playing = true;
        public void Stop() => playing = false;
        /// <summary>
        /// Does nothing here, whereas Unity plays the clip on top of the source's current sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    /// <summary>A blank material; the parameterless constructor stands in for a material asset.</summary>
    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        [SerializeField] bool enabledFlag = true;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        public Material sharedMaterial;
        /// <summary>
        /// Returns the shared material itself, whereas Unity's material getter gives this renderer
        /// its own copy when the material is shared.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] positions = new Vector3[2];
        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, Math.Max(0, value));
        }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Length) Debug.LogError("LineRenderer.SetPosition index out of bounds!");
            else positions[index] = position;
        }
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in StandIn.SceneComponents())
                    if (c is Camera cam && cam.enabled && cam.gameObject.tag == "MainCamera") return cam;
                return null;
            }
        }

        public float pixelWidth => rect.width * Screen.width;
        public float pixelHeight => rect.height * Screen.height;
        public float aspect => pixelHeight > 0 ? pixelWidth / pixelHeight : 1f;
        float TanV => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        /// <summary>Pixels from the screen's bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = transform.InverseTransformDirection(position - transform.position);
            float hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else
            {
                float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
                hy = z * TanV; hx = hy * aspect;
            }
            return new Vector3(rect.x * Screen.width + (l.x / hx + 1) / 2 * pixelWidth,
                rect.y * Screen.height + (l.y / hy + 1) / 2 * pixelHeight, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = (position.x - rect.x * Screen.width) / pixelWidth * 2 - 1;
            float ny = (position.y - rect.y * Screen.height) / pixelHeight * 2 - 1;
            float hy = orthographic ? orthographicSize : position.z * TanV, hx = hy * aspect;
            return transform.position + transform.TransformDirection(new Vector3(nx * hx, ny * hy, position.z));
        }

        internal Plane[] FrustumPlanes()
        {
            Vector3 p = transform.position, f = transform.forward, u = transform.up, r = transform.right;
            Plane[] planes = new Plane[6];
            if (orthographic)
            {
                float h = orthographicSize, w = h * aspect;
                planes[0] = new Plane(r, p - r * w);
                planes[1] = new Plane(-r, p + r * w);
                planes[2] = new Plane(u, p - u * h);
                planes[3] = new Plane(-u, p + u * h);
            }
            else
            {
                float tv = TanV, th = tv * aspect;
                planes[0] = new Plane(Vector3.Cross(u, f - r * th), p);
                planes[1] = new Plane(Vector3.Cross(f + r * th, u), p);
                planes[2] = new Plane(Vector3.Cross(f - u * tv, r), p);
                planes[3] = new Plane(Vector3.Cross(r, f + u * tv), p);
            }
            planes[4] = new Plane(f, p + f * nearClipPlane);
            planes[5] = new Plane(-f, p + f * farClipPlane);
            return planes;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }
}
