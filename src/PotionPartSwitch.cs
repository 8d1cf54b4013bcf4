/*
 * Slide-in part of the potion shop panel. Awake records the resting position and moves the part
 * distanceX to the side. Each enable then tweens it back over 0.2 s, and a close event from
 * PotionManager tweens it out again and deactivates it when the tween completes.
 */
using UnityEngine;
using Holoville.HOTween;

public class PotionPartSwitch : MonoBehaviour
{
    Vector3 startPos;
    Vector3 targetPos;
    public float distanceX;

    /// <summary>
    /// Gets a value indicating whether this instance is get start position.
    /// </summary>
    /// <value><c>true</c> if this instance is get start position; otherwise, <c>false</c>.</value>
    bool isGetStartPos = false;

    void Awake()
    {
        if (!isGetStartPos)
        {
            startPos = transform.position;
            // With the rest position at x=0 and distanceX=5, the part waits at x=5 and slides to
            // x=0 when it is enabled.
            targetPos = transform.position + new Vector3(distanceX, 0, 0);
            transform.position = targetPos;
            isGetStartPos = true;
        }
    }

    void OnEnable()
    {
        // Awake runs before the first OnEnable, so startPos is already set when this tween starts.
        HOTween.To(transform, 0.2f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseOutSine));
        PotionManager._openPotionShop += Handle_openPotionShop;
    }

    void Handle_openPotionShop(bool open)
    {
        if(!open)
        {
            // Deactivating in the completion callback lets the slide-out finish first, and the
            // next SetActive(true) from PotionShop slides the part back in.
            HOTween.To(transform, 0.2f, new TweenParms().Prop("position", targetPos).Ease(EaseType.EaseInSine).OnStepComplete(ResetPostion));
        }
    }

    void OnDisable()
    {
        PotionManager._openPotionShop -= Handle_openPotionShop;
    }

    void ResetPostion()
    {
        gameObject.SetActive(false);
    }
}
