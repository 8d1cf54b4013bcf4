/*
 * Moves the skill panel in for a touched character with at least 100 SP and back when the touch
 * ends. Before sliding in, it fills the icons for that character. A touch with Characters.none
 * snaps the panel back to where it stood in Awake.
 */
using UnityEngine;
using UnityEngine.UI;


public class SkillManager : MonoBehaviour {
    private Characters myCharacter;
    private Vector3 startPos;
    public Image skill01;
    public Image skill02;
    public Image skill03;
    // Use this for initialization

    void Awake()
    {
        // The resting position is recorded once, so the panel can return to it.
        startPos = transform.localPosition;
    }
   

    void OnEnable()
    {
        Manager.Skills._touchPlayer += new Manager.Skills.TouchPlayerHandler(Handle_touchPlayer);
    }
    void Handle_touchPlayer(Characters character, PlayerProptery player = null)
    {
        myCharacter = character;
        if (character == Characters.none)
        {
            Holoville.HOTween.HOTween.Kill(transform);
            // A duration of 0 makes the return immediate, so the easing has no visible effect.
            Holoville.HOTween.HOTween.To(transform, 0f, new Holoville.HOTween.TweenParms().Prop("localPosition", startPos).Ease(Holoville.HOTween.EaseType.EaseInBack));
        }
        else
        {
            // Below 100 SP the panel isn't moved, so skills can't be picked.
            if (player.sp >= 100f) {
                GetSkillIcon();
                Holoville.HOTween.HOTween.To(transform, 0.3f, new Holoville.HOTween.TweenParms().Prop("localPosition", Vector3.zero).Ease(Holoville.HOTween.EaseType.EaseOutBack));
            }
        }
    }

    void OnDisable()
    {
        Manager.Skills._touchPlayer -= new Manager.Skills.TouchPlayerHandler(Handle_touchPlayer);
    }

    //获取技能icon
    void GetSkillIcon()
    {
        // 技能1
        if (skill01)
        {
            SkillData data01 = new SkillData(myCharacter, SkillType.Skill01);
            SlashTools.SetSprite(skill01, data01.spriteName);
        }
        if (skill02)
        {
            SkillData data02 = new SkillData(myCharacter, SkillType.Skill02);
            // A locked second skill shows the SkillLocked sprite with its collider off, so pointer
            // events and raycasts pass it by.
            if (!data02.isLock)
            {
                SlashTools.SetSprite(skill02, data02.spriteName);
                skill02.GetComponent<Collider2D>().enabled = true;
            }
            else
            {
                SlashTools.SetSprite(skill02, "SkillLocked");
                skill02.GetComponent<Collider2D>().enabled = false;
            }
        
        }

    }
}
