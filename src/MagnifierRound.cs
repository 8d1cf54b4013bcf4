/*
 * Moves a UI element around a circle of radius 80 centred on its starting anchored position, one
 * degree per frame, while isStartRound is set. When the flag clears, the element snaps back to the
 * centre and the angle resets.
 */
using UnityEngine;

public class MagnifierRound : MonoBehaviour
{
    /// <summary>
    /// 默认转动的半径
    /// </summary>
    float radius = 80f;
    
    /// <summary>
    /// 默认转动中心点
    /// </summary>
    Vector2 center;

    /// <summary>
    /// 控制移动的角度值
    /// </summary>
    int angle;



    RectTransform thisRectTransform;

    public bool isStartRound;

    // Use this for initialization
    void Start()
    {
        thisRectTransform = GetComponent<RectTransform>();
        // The centre is captured at Start, so the circle is centred wherever the element was first
        // placed.
        center = thisRectTransform.anchoredPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartRound)
        {
            // Degrees are converted with 3.14 in place of pi. For example, at angle 90 the element
            // sits about 80 units above the centre.
            float x = center.x + radius * Mathf.Cos(angle * 3.14f / 180);
            float y = center.y + radius * Mathf.Sin(angle * 3.14f / 180);
            thisRectTransform.anchoredPosition = new Vector2(x, y);
            angle++;
            // The angle wraps after passing 360, so it stays within 1 to 360 while circling.
            angle = angle > 360 ? angle - 360 : angle;
        }
        else
        {
            angle = 0;
            thisRectTransform.anchoredPosition = center;
        }
    }
}
