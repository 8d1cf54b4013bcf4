/*
 * On Awake, resets scale and sets the child sprite to quarter alpha, then starts two endless
 * 0.8-second yoyo tweens: scale 1↔0.8 and alpha 0.25↔1, making a pulse.
 */
using UnityEngine;
using Holoville.HOTween;
public class ActivateAni : MonoBehaviour {
	SpriteRenderer sprite;
	// Use this for initialization
	void Awake () {
		transform.localScale = Vector3.one;
		sprite = GetComponentInChildren<SpriteRenderer>();
		Color startColor = Color.white;
		startColor.a = 0.25f;
		sprite.color = startColor;
		HOTween.To(transform,0.8f,new TweenParms().Prop("localScale",Vector3.one*0.8f).Ease(EaseType.EaseOutSine).Loops(-1,LoopType.Yoyo));
		HOTween.To(sprite,0.8f,new TweenParms().Prop("color",Color.white).Loops(-1,LoopType.Yoyo));
	}
}
