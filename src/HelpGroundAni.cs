/*
 * Pops the object in by growing it from zero to full scale with a slight overshoot.
 */
using UnityEngine;
using Holoville.HOTween;

public class HelpGroundAni : MonoBehaviour
{
	void Awake()
	{
		transform.localScale=Vector3.zero;
		
		HOTween.To(transform,0.5f,new TweenParms().Prop("localScale",Vector3.one).Ease(EaseType.EaseOutBack));
	}
}
