using UnityEngine;

using Holoville.HOTween;

/// <summary>
/// Level 5 tip, shown once a player is unlocked but not yet sent to battle. Both flags use 1 for
/// done.
/// </summary>
public class PlayerToBattleTip : MonoBehaviour
{
    public GameObject hand;

    public Transform to;

    public GameObject warrior;

    // Use this for initialization
    void Start()
    {
        if (HelpManager.HasUnlockPlayer == 1 && HelpManager.HasPlayerToBattle == 1)
        {
            gameObject.SetActive(false);
        }
    }

    //事件响应

    void OnEnable()
    {
        MenuManager._playerSelector += Handle_playerSelector;
        MenuManager._setPlayerToBattle += Handle_setPlayerToBattle;

    }

    void Handle_setPlayerToBattle()
    {
        if (HelpManager.HasUnlockPlayer == 1)
        {
            gameObject.SetActive(false);
            // The tip is over: its loop stops and the warrior takes hits again.
            HOTween.Kill(transform);
            if (this.warrior)
                this.warrior.GetComponent<Collider2D>().enabled = true;
            // Setting the flag makes Start deactivate this tip in later scenes.
            HelpManager.HasPlayerToBattle = 1;
        }
    }


    void Handle_playerSelector(bool isOpen)
    {
        if (isOpen && Manager.TargetLevel == 5 && !SlashTools.cancelTutorial)
        {
            if (HelpManager.HasUnlockPlayer == 1 && HelpManager.HasPlayerToBattle == 0)
            {
                hand.SetActive(true);

                // Loops(-1) repeats forever, restarting at the current position each time. The
                // tween moves this object, not the hand; a later opening keeps the running loop.
                if (!HOTween.IsTweening(transform))
                    HOTween.To(transform, 2f, new TweenParms()
                     .Prop("position", to.position)
                    .Loops(-1, LoopType.Restart));
                // Turns off the warrior's collider after 0.02 s so it receives no hits while the
                // tip runs.
                Invoke("DisableWarrior", 0.02f);
            }
        }
    }

    void OnDisable()
    {
        MenuManager._playerSelector -= Handle_playerSelector;
        MenuManager._setPlayerToBattle -= Handle_setPlayerToBattle;
    }

    private void DisableWarrior()
    {
        if (this.warrior)
        {
            this.warrior.GetComponent<Collider2D>().enabled = false;
        }
    }
}
