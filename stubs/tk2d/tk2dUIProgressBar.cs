// Plain stand-in for 2D Toolkit (tk2d, global namespace): a progress bar whose Value (0..1) is
// plain state; HpSlider sets it and HOTween tweens it by name.
using System;
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
    float percent;

    public float Value
    {
        get { return percent; }
        set { percent = Math.Clamp(value, 0f, 1f); }
    }
}
