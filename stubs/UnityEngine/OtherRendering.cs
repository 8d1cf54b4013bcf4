// Plain stand-in for the Unity engine (UnityEngine): SpriteRenderer, Camera, Screen, CanvasGroup and
// ParticleSystem. Nothing is drawn; they keep the state the code reads. Cameras are orthographic: a screen point
// maps to the world through the camera position and orthographicSize.
namespace UnityEngine
{
    public static class Screen
    {
        // A fixed landscape phone screen (iPhone 5, 16:9).
        public static int width => 1136;
        public static int height => 640;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled { get; set; } = true;
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float depth { get; set; }
        const float OrthographicSize = 5f;

        // The first enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var cam in FindObjectsOfType<Camera>())
                {
                    if (!cam.enabled) continue;
                    if (cam.CompareTag("MainCamera")) return cam;
                    if (first == null) first = cam;
                }
                return first;
            }
        }

        static float UnitsPerPixel => 2f * OrthographicSize / Screen.height;

        // Screen x/y in pixels (origin bottom left); z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width * 0.5f) * UnitsPerPixel,
                               p.y + (position.y - Screen.height * 0.5f) * UnitsPerPixel,
                               p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3((position.x - p.x) / UnitsPerPixel + Screen.width * 0.5f,
                               (position.y - p.y) / UnitsPerPixel + Screen.height * 0.5f,
                               position.z - p.z);
        }
    }

    // Plain state: src's net-loading view sets blocksRaycasts; the host's commands do not read it.
    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }

    // Nothing is drawn; the system keeps whether it plays.
    public class ParticleSystem : Component
    {
        [System.NonSerialized] bool playing;

        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
