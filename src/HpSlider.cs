/*
 * Drives a two-layer health bar: the front layer jumps straight to the new value while the middle
 * layer tweens there over one second, for a tk2d pair, a UI Image pair, or both.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class HpSlider : MonoBehaviour
{
    public tk2dUIProgressBar front;
    public tk2dUIProgressBar middle;
    public Image front1;
    public Image middle1;

    public void SetValue(float value)
    {
        // Values above 1 are capped at 1; negative values pass through unchanged.
        if (value >= 1)
        {
            value = 1;
        }

        if (front && middle)
        {
            HOTween.To(middle, 1f, "Value", value);
            front.Value = value;
        }
        if (front1 && middle1)
        {
            HOTween.To(middle1, 1f, "fillAmount", value);
            front1.fillAmount = value;
        }


    }

    public float GetValue()
    {
        return front1.fillAmount;
    }
}
