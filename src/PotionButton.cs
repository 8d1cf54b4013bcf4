/*
 * Potion buttons on the battle HUD: pressing shows a description tip, dragging moves a copy of the
 * button under the pointer and tracks which collider is under it, and releasing applies the potion
 * to that target. Awake caches scene objects and shows the stock, Down opens the tip, Drag creates
 * the drag copy and picks the target, and Up consumes the potion. The fields tipObj, targetPlayer
 * and isDraging carry state from Drag to Up. Stock comes from the static PotionManager counts,
 * while the per-battle use limit comes from the potionManager instance's curPotionTime.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PotionButton : MonoBehaviour
{
    public PotionType _type;

    Transform potionTip;
    /// <summary>
    /// The dragged copy of this button; Drag creates it and Up destroys it.
    /// </summary>
    GameObject tipObj;

    //屏幕射线
    private Camera thisCamera;
    //瞄准的player
    public GameObject targetPlayer;
    /// <summary>
    /// Child label that shows the stock as "x" plus the count, for example "x3".
    /// </summary>
    Text count;
    private EffectManager effectManager;
    public string info;
    public List<PotionLocalization> localizations;

    /// <summary>
    /// Makes the drag sound play once per drag; Drag sets it and Up clears it.
    /// </summary>
    bool isDraging;
    public PotionManager potionManager;

    void Awake()
    {
        effectManager = GameObject.Find("EffectManager").GetComponent<EffectManager>();
        potionTip = GameObject.Find("PotionTip").transform;
        thisCamera = GetComponentInParent<Camera>();

        count = GetComponentInChildren<Text>();

        // With zero or fewer potions left, the button and its label are tinted gray.
        count.text = "x" + PotionManager.GetPotionCount(_type).ToString();
        if (PotionManager.GetPotionCount(_type) <= 0)
        {
            GetComponent<Image>().color = Color.gray;
            count.color = Color.gray;
        }
        PotionsData data = DataRead.getInstance().getPotionsDataManager().getPotionsData(_type);
        info = data.des;
    }

    /// <summary>
    /// Opens the tip.
    /// </summary>
    public void Down()
    {
        potionTip.localScale = Vector3.one;
        potionTip.position = transform.position;
        //获取药水说明文字，并赋值
        potionTip.GetComponentInChildren<Text>().text = (info);
        // The font is looked up by the system language's enum name under Font/, and the tip keeps
        // its current font when none loads or when localization is turned off.
        Font _font = Resources.Load<Font>("Font/" + Application.systemLanguage.ToString());
        if (_font)
        {
            if (!SlashTools.cancelLocalization)
            {
                potionTip.GetComponentInChildren<Text>().font = _font;
            }
        }
        Manager.Level.OnShowPotionTip();
    }

    /// <summary>
    /// Closes the tip.
    /// </summary>
    public void Up()
    {
        // The tip is hidden by scaling it to zero, which also tells Drag that no tip is showing.
        potionTip.localScale = Vector3.zero;
        Destroy(tipObj);
        isDraging = false;

        //点在屏幕上的某个点，该点上如果有player，由该点位置生成特效
        if (targetPlayer != null)
        {
            Players targetPlayerScript = targetPlayer.GetComponent<Players>();
            if (targetPlayerScript)
            {
                // A snapshot of the remaining uses is taken before the branches below run, so the
                // check after them can tell whether any branch used a potion.
                int timesLeft = potionManager.curPotionTime;
                if (_type == PotionType.HpPotion && targetPlayer.tag.Equals("Player"))
                {
                    // A heal hit is built from the HP potion's data value, so SetHp receives the
                    // potion strength as the amount to heal.
                    HitProptery hp = new HitProptery(HitType.attack);
                    PotionsData data = DataRead.getInstance().getPotionsDataManager().getPotionsData(PotionType.HpPotion);
                    hp.danmage = data.value;
                    hp.type = HitType.heal;
                    targetPlayerScript.SetHp(hp);
                    PotionManager.SetPotionCount(_type, 0, 1);
                    potionManager.usePotion();
                }
                if (_type == PotionType.SpPotion && targetPlayer.tag.Equals("Player"))
                {
                    // The SP amount passed is the player's maximum HP cast to an integer.
                    targetPlayerScript.SetSp(true, (int)targetPlayerScript.player.hpMax);
                    effectManager.SpawnEffect(EffectsType.SpPotionEffect, targetPlayerScript.targetPos(), false, null);
                    PotionManager.SetPotionCount(_type, 0, 1);
                    Manager.Level.OnUseSpPotion();
                    potionManager.usePotion();
                }
                if (_type == PotionType.ResurgencePotion)
                {
                    // A resurgence potion works only on a target whose HP is zero or below, and
                    // this branch does not check the target's tag.
                    if (targetPlayerScript.player.hp <= 0)
                    {
                        targetPlayerScript.SaveMe();
                        PotionManager.SetPotionCount(_type, 0, 1);
                        effectManager.SpawnEffect(EffectsType.SmallHeal, targetPlayerScript.CenterPos(), false, null);
                        potionManager.usePotion();
                    }
                }
                // The label is refreshed whether or not a potion was used, and clearing
                // targetPlayer stops the next release from reusing this target.
                count.text = "x" + PotionManager.GetPotionCount(_type).ToString();
                targetPlayer = null;
                // The bag closes and the mission counts only when a potion was used.
                if (potionManager.curPotionTime < timesLeft)
                {
                    Manager.Level.OnOpenPotionBag(false);
                    MissionManager.addMissionProgress(TaskType.Use_Potions, 1);
                }
            }
        }
    }

    /// <summary>
    /// Drag the tip.
    /// </summary>
    public void Drag()
    {
        // Dragging does anything only when there is stock and the battle still allows uses;
        // otherwise the tip is just hidden.
        if (PotionManager.GetPotionCount(_type) > 0 && potionManager.curPotionTime > 0)
        {
            if (!isDraging)
            {
                AudioManager.OnAudioPlay("PotionDrag", 1f, 1f, false, 0f);
                isDraging = true;
            }
            // A tip scale of exactly 1 means Down has just shown it, so the copy is made on the
            // first drag frame only, because the tip is then scaled to zero.
            if (potionTip.localScale.x == 1f)
            {
                tipObj = Instantiate(gameObject, transform.position, Quaternion.identity);
                potionTip.localScale = Vector3.zero;
                tipObj.transform.SetParent(transform.parent);
                tipObj.transform.localScale = Vector3.one;
                // The copy's first child is switched off, and the copy is parented beside this
                // button so it sits in the same UI space.
                tipObj.transform.GetChild(0).gameObject.SetActive(false);
            }
            // The copy follows the pointer through this button's parent camera, while the hit test
            // below uses the main camera.
            var pos = thisCamera.ScreenToWorldPoint(Input.mousePosition);
            tipObj.transform.position = pos;

            // A raycast with a zero direction returns whatever 2D collider lies at the pointer's
            // point.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            //如果射线击中了某一个玩家，则设为目标
            if (hit.collider != null)
            {
                // Any collider counts as the target here; Up then checks for a Players component
                // and the tag.
                targetPlayer = hit.collider.gameObject;
            }
            else
            {
                targetPlayer = null;
            }
        }
        else
        {
            potionTip.localScale = Vector3.zero;
        }
    }
}
