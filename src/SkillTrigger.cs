/*
 * Enlarges a skill button by 10% and shows its info panel while the pointer is over it, and undoes
 * both when it leaves. The character whose skill info is shown comes from the last touch event. A
 * touch event with Characters.none hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillTrigger : MonoBehaviour {

    public SkillType skillType;
    private Characters myCharacter;
    public SkillInfoSwitch infoGround;
	// Use this for initialization

   void Awake()
   {
       if (infoGround)
       {
          
         
       }
   }
    void OnEnable()
    {
        Manager.Skills._touchPlayer += new Manager.Skills.TouchPlayerHandler(Handle_touchPlayer);
    }


    void Handle_touchPlayer(Characters character, PlayerProptery player = null)
    {
        // The character is stored even when it is none, so later hovers describe the last touched
        // character.
        myCharacter = character;
        if (myCharacter == Characters.none)
        {
            infoGround.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        Manager.Skills._touchPlayer -= new Manager.Skills.TouchPlayerHandler(Handle_touchPlayer);
    }
    void OnMouseEnter()
    {
        // The info is filled in before the panel is shown.
        infoGround.SetSkillInfos(myCharacter, skillType);
        // The running tween is killed first, so the enter and exit scale tweens never run at the
        // same time.
        Holoville.HOTween.HOTween.Kill(transform);
        Holoville.HOTween.HOTween.To(transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one*1.10f).Ease(Holoville.HOTween.EaseType.EaseOutSine));
        infoGround.gameObject.SetActive(true);
        AudioManager.OnAudioPlay("PickUp", 0.5f, 2f, false);
    }

    void OnMouseExit()
    {
        Holoville.HOTween.HOTween.Kill(transform);
        Holoville.HOTween.HOTween.To(transform, 0.1f, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one).Ease(Holoville.HOTween.EaseType.EaseInSine));
        infoGround.gameObject.SetActive(false);
    }
}
