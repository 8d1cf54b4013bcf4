/*
 * Static event hub for the pet screens and battle pets. Each On method raises its event only when
 * someone is subscribed, and listeners add themselves in OnEnable and remove themselves in
 * OnDisable. ExpMult keeps one shared experience multiplier, cleared to 0 whenever a pet awakes
 * and set by SlimeBabe when it is recruited and in battle.
 */
using UnityEngine;

public class PetsManager : MonoBehaviour 
{
    //宠物回合
    public delegate void PetsTurnHandler();
    public static event PetsTurnHandler _petTurn;

    //宠物生成金币
    public delegate void PetSpawnCoinsHandler(int _coins);
    public static event PetSpawnCoinsHandler _petSpawnCoins;

    public delegate void PetToBattleHandler();
    public static event PetToBattleHandler _petToBattle;

    /// <summary>
    /// isDelete defaults to false; PetSlot's handler acts only when it is true.
    /// </summary>
    public delegate void PetDeleteHandler(PetSlotType _type,bool isDelete =false);
    public static event PetDeleteHandler _petDelete;

    //显示宠物蛋
    public delegate void ShowEggHandler(bool isOpen);
    public static event ShowEggHandler _showEgg;

    //宠物面板变化后刷新数据
    public delegate void RefreshDataHandler();
    public static event RefreshDataHandler _refreshData;

    /// <summary>
    /// 开关宠物面板
    /// </summary>
    public delegate void OpenPetGroupHandler(bool isOpen);
    public static event OpenPetGroupHandler _openPetGroup;

    public static void OnPetTurn()
    {
        // Invoking an event with no subscribers would throw, hence the null check.
        if (_petTurn != null)
        {
            _petTurn();
        }
    }

    public static void OnPetSpawnCoins(int _coins)
    {
        if (_petSpawnCoins != null)
        {
            _petSpawnCoins(_coins);
        }
    }

    public static void OnPetToBattle()
    {
        if (_petToBattle != null)
        {
            _petToBattle();
        }
    }
    public static void OnPetDelete(PetSlotType _type,bool isDelete=false)
    {
        if (_petDelete != null)
        {
            _petDelete(_type,isDelete);
        }
    }

    public static void OnShowEgg(bool isOpen)
    {
        if (_showEgg != null)
        {
           _showEgg(isOpen);
        }
    }
    public static void OnRefreshData()
    {
        if (_refreshData != null)
        {
            _refreshData();
        }
    }

    public static void OnOpenPetGroup( bool isOpen)
    {
        if (_openPetGroup != null)
        {
            _openPetGroup(isOpen);
        }
    }

    public class ExpMult
    {
        /// <summary>
        /// Starts at 0 and, being static, persists across scenes until it is cleared or set.
        /// </summary>
        static float expMult;
        public static float GetExpMult()
        {
            return expMult;
        }
        public static void SetExpMult(float _expMult)
        {
            expMult = _expMult;
        }
        public static void ClearExpMult()
        {
            expMult = 0;
        }

    }
}
