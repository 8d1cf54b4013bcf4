/*
 * Aiming arrow shared through static fields, which the single instance fills in Awake, so every
 * static method needs that Awake to have run first. The arrow is stretched from a collider's
 * center toward the pointer and hidden by scaling it to zero. It is also hidden whenever the level
 * shows the next-floor button.
 */
using UnityEngine;
using Holoville.HOTween;

public class TargetIcon : MonoBehaviour {

    private static tk2dSlicedSprite sprite;
    private static Transform targetIcon;
    /// <summary>
    /// The sprite's size at Awake, used as the arrow's base length and as the size it resets to.
    /// </summary>
    private static Vector2 startDimension;

    void Awake()
    {
        sprite = GetComponentInChildren<tk2dSlicedSprite>();
        targetIcon = transform;
        // If several instances exist, the last one to run Awake owns the static fields.
        startDimension = sprite.dimensions;
    }

    /// <summary>
    /// 看向
    /// </summary>
    /// <param name="StartOBJ">起始GameObject，根据Collider2D的中心计算</param>
    static public void LookAt(GameObject StartOBJ)
    {
        // The target is the pointer position in main-camera world space.
        Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        float length = Vector3.Distance(StartOBJ.GetComponent<Collider2D>().bounds.center, targetPos);

        //箭头拉长
        if (length > 2f)
        {
            targetIcon.transform.localScale = Vector3.one;
            // The width grows in proportion to the distance: a base width of 10 and a distance of
            // 3 give a width of 30.
            sprite.dimensions = new Vector2(startDimension.x * length, sprite.dimensions.y);
            if (sprite.dimensions.x <= startDimension.x)
            {
                sprite.dimensions = startDimension;
            }
            // The icon keeps its own z so the look direction stays in the XY plane.
            Vector3 currentTarget = new Vector3(targetPos.x, targetPos.y, targetIcon.transform.position.z);
            targetIcon.transform.LookAt(currentTarget);
        }
        //否则隐藏箭头
        else
        {
            targetIcon.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// 重置箭头的位置和大小
    /// </summary>
    static public void ResetTargetIconTransform(GameObject startOBJ)
    {
        targetIcon.transform.localScale = Vector3.zero;
        targetIcon.transform.position = startOBJ.GetComponent<Collider2D>().bounds.center;
        // Besides hiding and placing the arrow, this resets its color to yellow, undoing any
        // SwitchSpriteColor tween.
        sprite.color = Color.yellow;
    }

    static public void ResetTargetIconDimensions()
    {
        // The size is tweened back over 0.2 s, and the arrow is hidden once the tween completes.
        HOTween.To(sprite, 0.2f, new TweenParms().Prop("dimensions", startDimension).OnStepComplete(SetTargetIconDisable));
    }

    /// <summary>
    /// 设置箭头失效
    /// </summary>
    static public void SetTargetIconDisable()
    {
        sprite.dimensions = startDimension;
        targetIcon.transform.localScale = Vector3.zero;
    }

    static public void SwitchSpriteColor(Color color)
    {
        HOTween.To(sprite, 0.5f, "color", color);
    }

    void OnEnable()
    {
        Manager.Level._showNextFloorButton += Handle_showNextFloorButton;
    }

    void Handle_showNextFloorButton()
    {
        SetTargetIconDisable();
    }
    void OnDisable()
    {
        Manager.Level._showNextFloorButton -= Handle_showNextFloorButton;
    }
}
