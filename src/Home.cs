/*
 * When the home scene loads, this picks which cameras and panels to open from the static target.
 * It then always shows the small tip camera and resets target to Default, so the next load takes
 * the normal path.
 */
using UnityEngine;

public class Home : MonoBehaviour
{
    /// <summary>
    /// Read once in Start and reset to Default there, so a value set here applies to one load only.
    /// </summary>
    public static JumpHomeTarget target = JumpHomeTarget.Default;
   
    void Start()
    {
        if (target==JumpHomeTarget.PlayerInfo_Equip)
        {
            GameObject hero= UIController.Instance.showPlayerInfoCamera();
            hero.GetComponent<MyPlayerSettings>().EquipButton();
            UIController.Instance.showTipCamera();
        }
        else if (target==JumpHomeTarget.PlayerInfo_Skill)
        {
            GameObject hero= UIController.Instance.showPlayerInfoCamera();
            hero.GetComponent<MyPlayerSettings>().SkillButton();
            UIController.Instance.showTipCamera();
        }
        else if (target==JumpHomeTarget.Chest)
        {
            UIController.Instance.showPlayerSelectCamera();//显示英雄界面（默认界面）
            UIController.Instance.showUICamera();
            UIController.Instance.showTipCamera();//UI提示界面（升级提示，关卡开启，等）
            UIController.Instance.showChestCamera();//宝箱界面(商城中)
        }
        else if (target==JumpHomeTarget.InfinityBattle)
        {
            UIController.Instance.showPlayerSelectCamera();
            UIController.Instance.showUICamera();
            UIController.Instance.showTipCamera();
            MenuManager.OnInfinityBattle(true);
        }
        else if (target == JumpHomeTarget.Equip_Guide)
        {
            UIController.Instance.showLevelCamera();
            UIController.Instance.showEquipGuideCamera();
            UIController.Instance.showTipCamera();
        }
        else if (target == JumpHomeTarget.Default)//正常跳转
        {
            // The level camera opens after returning from a level without isToCamp, or at target
            // level 1 with the tutorial active; otherwise the hero select screen opens and
            // isToCamp is cleared.
            if ((LoadingManager.fromLevel == "Level" && !Manager.isToCamp) ||(Manager.TargetLevel==1&&!SlashTools.cancelTutorial)) //刚从关卡中回城镇(并不是点击底部按钮回城镇)
            {
                UIController.Instance.showLevelCamera();
                UIController.Instance.showTipCamera();
            }
            else //城镇中切换到城镇中
            {
                UIController.Instance.showPlayerSelectCamera();
                UIController.Instance.showUICamera();
                UIController.Instance.showTipCamera();
                Manager.isToCamp = false;
            }
            // The hero gift panel is shown only on the Default path.
            HeroGfitManager.ShowPanel();
            
        }
        UIController.Instance.showSmallTipCamera();
        target = JumpHomeTarget.Default;



    }
    
  
    
}
