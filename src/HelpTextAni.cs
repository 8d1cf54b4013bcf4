/*
 * Fades a Text from transparent to full opacity over 0.2 s while it shrinks from 1.5 times to
 * normal size over 0.25 s.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class HelpTextAni : MonoBehaviour
{
    private Text text=null;

    void Awake()
    {
        text = this.GetComponent<Text>();
    	Color cc = text.color;
    	cc.a=0.0f;
    	text.color = cc;
    	cc.a=1.0f;
    	HOTween.To(text, 0.2f,"color",cc);
    	
    	transform.localScale=Vector3.one*1.5f;
    	
    	HOTween.To(transform,0.25f,new TweenParms().Prop("localScale",Vector3.one).Ease(EaseType.EaseOutSine));
    }
}
