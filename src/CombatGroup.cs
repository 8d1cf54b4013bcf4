/*
 * Drives a UI panel that shows the player's head icon, total combat power and team level. While
 * enabled, it listens to CombatPowerManager's static refresh event and to its own static head-icon
 * event. OnDisable removes both handlers. OnChangeHeadIcon lets any code tell every enabled panel
 * to reload the head sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;


public class CombatGroup : MonoBehaviour
{
    public Text combatPowerText;
    public GameObject loadingIcon;
    public delegate void ChangeHeadIcon();
    /// <summary>
    /// Static, so one raise reaches every enabled instance.
    /// </summary>
    public static event ChangeHeadIcon _changeHeadIcon;
    public static void OnChangeHeadIcon()
    {
        if (_changeHeadIcon != null)
            _changeHeadIcon();
    }

    public Text levelText;
    public Image headIcon;

    private void OnEnable()
    {
        // The sprite name is main_ui_head_ followed by the player's stored head value.
        SlashTools.SetSprite(headIcon, "main_ui_head_" + PlayerData.getPlayerHead());
        // Power and level likewise, as their refresh may have been raised before the panel was
        // enabled.
        Handle_refreshCombatPower();

        CombatPowerManager._refreshCombatPower += Handle_refreshCombatPower;
        _changeHeadIcon += Handle_changeHeadIcon;
    }

    void Handle_playerSelector(bool isOpen)
    {
        if(isOpen)
        {
            if (Manager.TargetLevel >= 5 && Application.platform != RuntimePlatform.OSXPlayer)
            {
                HOTween.Kill(transform);                
                Vector3 start = (transform.position - new Vector3(10f,0f,0f));
                Vector3 destination = (transform.position);                

                transform.position = start;
                HOTween.To(transform, 0.35f,
                    new TweenParms().Prop("position", destination).Ease(EaseType.EaseOutSine));
            }           
            else
            gameObject.SetActive(false);
        }
    }

    void Handle_changeHeadIcon()
    {
        SlashTools.SetSprite(headIcon, "main_ui_head_" + PlayerData.getPlayerHead());
    }
    
    void Handle_refreshCombatPower()
    {
        combatPowerText.text = CombatPowerManager.GetCombatPower().ToString();
        // Reads the static teamLevel rather than the persisted value, so it shows whatever
        // TeamLevelManager last set.
        levelText.text = TeamLevelManager.teamLevel.ToString();
    }

    private void OnDisable()
    {
        // Must mirror OnEnable, because a handler left on a static event keeps this component
        // referenced after it is disabled.
        CombatPowerManager._refreshCombatPower -= Handle_refreshCombatPower;
        _changeHeadIcon -= Handle_changeHeadIcon;
        _changeHeadIcon -= Handle_changeHeadIcon;
    }

    public void OpenLeaderBoard()
    {
        MyGameCenter.ShowLeaderboard();
    }
}
