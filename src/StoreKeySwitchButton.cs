/*
 * Exchange button that spends diamonds and grants either coins or the configured receive amount,
 * depending on _type. If the player has fewer diamonds than keys, it shows a small tip and changes
 * nothing.
 */
using UnityEngine;

public class StoreKeySwitchButton : MonoBehaviour 
{
    public type _type;
    public int keys;//兑换需要消耗的钥匙数量
    public int receive;//可兑得的交换物品数量

    public enum type
    {
        coins,
        skillStones,
    }

    public void Click()
    {
        // Diamonds are checked and spent before anything is granted.
        if (PlayerData.MyDiamonds >= keys)
        {
            PlayerData.SaveDiamonds(0, keys,DiamondCost.UNKNOWN,null);

            switch (_type)
            {
                case type.coins:
                    PlayerData.SaveCoins(receive, 0,GoldCost.UNKNOWN,null);
                    break;
                case type.skillStones:
                    PlayerData.SaveDiamonds(receive, 0,DiamondCost.UNKNOWN,null);
                    break;
            }

            // Finds the effect by the name "PurchaseEffect", so an active object with exactly that
            // name must be in the scene.
            ParticleSystem go = GameObject.Find("PurchaseEffect").GetComponent<ParticleSystem>();
            go.transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y, go.transform.position.z);
            go.Play();
            AudioManager.OnAudioPlay("Purchase", 1, 2, false, 0.0f);
        }
        else
        {
            SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughDiamonds);
        }
    }
}
