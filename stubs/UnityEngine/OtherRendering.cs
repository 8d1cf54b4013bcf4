// Plain stand-in for the Unity engine (UnityEngine): Renderer, SpriteRenderer, Camera, Screen, CanvasGroup and
// ParticleSystem. Nothing is drawn; they keep the state the code reads. Cameras are orthographic: a screen point
// maps to the world through the camera position and orthographicSize.
namespace UnityEngine
{
    public static class Screen
    {
        // A fixed landscape phone screen (iPhone 5, 16:9); the host or a test may change it.
        public static int width { get; set; } = 1136;
        public static int height { get; set; } = 640;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public float orthographicSize { get; set; } = 5f;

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

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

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

    // Fades and gates a UI subtree: Selectable.IsInteractable reads interactable; the host skips objects under a
    // group that does not block raycasts.
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class ParticleSystem : Component
    {
        [System.NonSerialized] bool playing;

        public bool isPlaying => playing;

        // As in Unity, Play and Stop include the child particle systems by default.
        public void Play(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren)) ps.playing = true;
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren)) ps.playing = false;
        }

        ParticleSystem[] Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
