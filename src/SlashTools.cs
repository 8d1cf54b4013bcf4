using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

/// <summary>
/// Shared helpers: the tutorial and localization switches, sprites by name, background fades and
/// Unix time stamps.
/// </summary>
public static class SlashTools
{
    // True skips every tutorial step.
    public static bool cancelTutorial = false;
    // True keeps the built-in fonts instead of the one for the system language.
    public static bool cancelLocalization = false;

    // Seconds a background fade takes.
    const float fadeTime = 0.25f;

    /// <summary>
    /// Looks the name up with DataRead.getImageSprite (equip and monster models, then
    /// Resources/Images); other names load the sprite of that name from Resources.
    /// </summary>
    public static void SetSprite(this Image image, string spriteName)
    {
        Sprite sprite = DataRead.getInstance().getImageSprite(spriteName);
        if (sprite == null)
        {
            sprite = Resources.Load<Sprite>(spriteName);
        }
        image.sprite = sprite;
    }

    /// <summary>
    /// Fades the dimming background to alpha. The image is enabled while it fades in and disabled
    /// once it reaches 0, so a hidden background no longer catches clicks.
    /// </summary>
    public static IEnumerator BackGroundSwitch(Image backGround, float alpha)
    {
        float from = backGround.color.a;
        if (alpha > 0f)
        {
            backGround.enabled = true;
        }
        float time = 0f;
        while (time < fadeTime)
        {
            time += Time.deltaTime;
            SetAlpha(backGround, Mathf.Lerp(from, alpha, time / fadeTime));
            yield return null;
        }
        SetAlpha(backGround, alpha);
        if (alpha <= 0f)
        {
            backGround.enabled = false;
        }
    }

    static void SetAlpha(Image image, float alpha)
    {
        Color c = image.color;
        c.a = alpha;
        image.color = c;
    }

    /// <summary>
    /// Seconds since 1970-01-01 UTC, as local time.
    /// </summary>
    public static DateTime UnixTimeStampToDateTime(long unixTimeStamp)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTimeStamp).ToLocalTime();
    }
}
