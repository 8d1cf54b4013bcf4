/*
 * A Button that grows to 1.1 times the scale it had in Awake when pressed or hovered, and returns
 * to that scale on release or exit. Each change is a 0.25s HOTween tween; a press also plays the
 * button sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Holoville.HOTween;

public class IButton : Button, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    private enum eBtnEffectTpye
    {
        None = 0,
        Light = 1,
        Dark = 2,
        Gray = 3,
    }

    /// <summary>
    /// Captured once in Awake; every shrink tween returns to this value, even if the scale is
    /// changed later.
    /// </summary>
    private Vector3 oldScale;
    private bool m_gray;
    private bool m_init;


    private void Awake()
    {
        oldScale = transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        AudioManager.OnAudioPlay("Button01");
        HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", oldScale * 1.1f));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", oldScale));
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", oldScale * 1.1f));
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", oldScale));
    }

    /// <summary>
    /// Does nothing without a material. While m_gray is set, only the Gray type is applied. A
    /// material still on the UI/Default shader is first replaced by a new UI/Button material, so
    /// _type is set on that new material.
    /// </summary>
    private void SetShader(eBtnEffectTpye type)
    {
        if (image.material == null)
            return;

        if (m_gray && type != eBtnEffectTpye.Gray)
            return;

        if (image.material.shader == Shader.Find("UI/Default"))
            image.material = new Material(Shader.Find("UI/Button"));

        image.material.SetInt("_type", (int)type);
    }
}
