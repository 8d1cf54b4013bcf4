/*
 * Moves a highlight onto the model of the pet now in battle, popping it from 1.2 to normal scale
 * with a bounce, and hides it with zero scale when no pet is in battle. It checks at Start and
 * again on every _petToBattle event while enabled.
 */
using UnityEngine;
using Holoville.HOTween;

public class PetSelectLine : MonoBehaviour 
{
    void Start()
    {
        CheckTargetSlot();
    }
    void OnEnable()
    {
        PetsManager._petToBattle += Handle_petToBattle;
    }
    void Handle_petToBattle()
    {        
        CheckTargetSlot();
    }
    void OnDisable()
    {
        PetsManager._petToBattle -= Handle_petToBattle;
    }

    void CheckTargetSlot()
    {
        PetData petData = DataRead.getInstance().getPetManager().getToBattlePetData();
        if (petData != null)
        {
            transform.localScale = Vector3.one;
            HOTween.Kill(transform);
            // Finds the model by its name, which PetSlot sets to the pet's model value.
            transform.position = GameObject.Find(petData.model).transform.position;
            transform.localScale = Vector3.one * 1.2f;
            HOTween.To(transform, 0.35f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce));
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }
}
