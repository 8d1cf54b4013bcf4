using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Shakes the main camera on heavy hits. A shake is skipped while the camera is still shaking, so
/// the camera always returns to its resting position.
/// </summary>
public class CameraManager
{
    public static void CameraNosie()
    {
        Shake(0.3f, 0.1f);
    }

    public static void CameraNosieBig()
    {
        Shake(0.6f, 0.3f);
    }

    static void Shake(float duration, float amplitude)
    {
        Camera camera = Camera.main;
        if (camera == null || HOTween.IsTweening(camera.transform))
        {
            return;
        }
        Transform t = camera.transform;
        HOTween.Shake(t, duration, new TweenParms().Prop("position", t.position + new Vector3(0f, amplitude, 0f)), amplitude, 0.12f);
    }
}
