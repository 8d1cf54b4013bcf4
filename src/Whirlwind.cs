/*
 * Whirlwind sprites that fade in when enabled and fade out when Stop is called. Each enable starts
 * every child sprite at alpha 0 and tweens it to 0.8 over one second. Stop tweens the sprites to
 * alpha 0, then a coroutine deactivates the object after the fade.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// This is the whirlwind effect.
/// </summary>
public class Whirlwind : MonoBehaviour {

    public SpriteRenderer[] mySprites;

    void Awake()
    {
        // Awake runs before the first OnEnable, so the array is filled before the fade-in loop
        // reads it.
        mySprites = GetComponentsInChildren<SpriteRenderer>();
    }

    public void OnEnable()
    {
        foreach (SpriteRenderer sprite in mySprites)
        {
           // Only alpha changes; each sprite keeps its own RGB through both tweens.
           Color newColor = sprite.color;
            newColor.a = 0.0f;
            sprite.color = newColor;
            newColor.a = 0.8f;
            HOTween.To(sprite, 1.0f, "color", newColor);
        }
    }

    public void Stop()
    {
        foreach (SpriteRenderer sprite in mySprites)
        {
            Color newColor = sprite.color;
            newColor.a = 0.0f;
            HOTween.To(sprite, 1.0f, "color", newColor);
        }
        StartCoroutine(WaitForDisable());
    }

    IEnumerator WaitForDisable()
    {
        // The wait of 1.1 s is slightly longer than the 1 s fade, so the sprites are invisible
        // before the object is switched off.
        yield return new WaitForSeconds(1.1f);
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown("s"))
        {
            Stop();
        }
    }
}
