using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// Reward icon that rises from an opened stage chest and fades out; the reward itself is granted by
/// the caller.
/// </summary>
public class ChestRewardAnimation : MonoBehaviour {

	public SpriteRenderer icon;

	public void animationPlay(ItemData item, Vector3 target, float delay){
		string iconName = item.getImageName();
		if (iconName != null) {
			icon.sprite = Resources.Load<Sprite>(iconName);
		}
		icon.enabled = false;
		StartCoroutine(Play(target, delay));
	}

	IEnumerator Play(Vector3 target, float delay){
		yield return new WaitForSeconds(delay);
		icon.enabled = true;
		HOTween.To(transform, 1f, new TweenParms().Prop("position", target + new Vector3(0, 2f, 0)).Ease(EaseType.EaseOutSine));
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
}
