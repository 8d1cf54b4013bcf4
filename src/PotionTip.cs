/*
 * Runs the level 2 battle tutorial for potions and skills. At the start, hand1 loops and the
 * enemy's collider is turned off. The first time the potion bag opens, hand2 loops toward the
 * player. Using the SP potion restarts hand2 from the player toward moveToPos. Using a skill hides
 * hand2, swaps text1 for text2 and turns the enemy's collider back on. Victory hides the whole
 * tip.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;

public class PotionTip : MonoBehaviour
{
    private GameObject enemy;
    private GameObject player;

    public GameObject group;
    public GameObject hand1;
    public GameObject hand2;

    public GameObject moveToPos;

    public GameObject text1;
    public GameObject text2;

    private bool isFirstOpen;

    // Use this for initialization
    void Start()
    {
        // When the tutorial is cancelled, the object stays active, and each handler checks the
        // flag again on its own.
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            if (Manager.TargetLevel == 2 && !SlashTools.cancelTutorial)
            {
                StartCoroutine(GetPlayerAndEnemy());
                group.SetActive(true);
                hand1.SetActive(true);
                HelpManager.TipMoveLoop(hand1.transform, -0.5f);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        // Set on every start so that the first opening of the bag starts hand2's loop.
        // Handle_useSpPotion sets it to false.
        isFirstOpen = true;
    }

    /// <summary>
    /// Waits until the end of the frame before finding the tagged player and enemy. The handlers
    /// that use these fields depend on this having run first.
    /// </summary>
    private IEnumerator GetPlayerAndEnemy()
    {
        yield return new WaitForEndOfFrame();
        player = GameObject.FindGameObjectWithTag("Player");
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        enemy.GetComponent<Collider2D>().enabled = false;
    }
    //事件响应

    void OnEnable()
    {
        Manager.Level._openPotionBag += Handle_openPotionBag;
        Manager.Level._showPotionTip += Handle_showPotionTip;
        Manager.Level._useSpPotion += Handle_useSpPotion;
        Manager.Skills._useSkill += Handle_useSkill;
        Manager.Level._victroy += Handle_victroy;
    }


    void Handle_victroy(victroyType type)
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            gameObject.SetActive(false);
        }
    }
    void Handle_useSkill()
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            hand2.SetActive(false);
            text1.SetActive(false);
            text2.SetActive(true);
            enemy.GetComponent<Collider2D>().enabled = true;
        }
    }

    void Handle_useSpPotion()
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            // Stops hand2's loop toward the player, moves hand2 onto the player and loops it
            // toward moveToPos. Clearing isFirstOpen stops a later opening of the bag from
            // restarting the earlier loop.
            HOTween.Kill(hand2.transform);
            hand2.transform.position = player.transform.position;
            HOTween.To(hand2.transform, 2f, new TweenParms()
              .Prop("position", moveToPos.transform.position)
             .Loops(-1, LoopType.Restart));

            isFirstOpen = false;
        }
    }

    void Handle_showPotionTip()
    {

    }


    void Handle_openPotionBag(bool isOpen)
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            // Only the first opening switches from hand1 to hand2. Later openings, or closing the
            // bag, do nothing.
            if (isOpen && isFirstOpen)
            {
                hand1.SetActive(false);
                hand2.SetActive(true);
                HOTween.To(hand2.transform, 2f, new TweenParms()
                    .Prop("position", player.transform.position)
                   .Loops(-1, LoopType.Restart));
            }
        }
    }

    void OnDisable()
    {
        Manager.Level._openPotionBag -= Handle_openPotionBag;
        Manager.Level._showPotionTip -= Handle_showPotionTip;
        Manager.Level._useSpPotion -= Handle_useSpPotion;
        Manager.Skills._useSkill -= Handle_useSkill;
        Manager.Level._victroy -= Handle_victroy;
    }
}
