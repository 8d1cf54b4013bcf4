/*
 * Runs the store: a diamond tab and a gold-item tab, a badge on each diamond pack, and purchases.
 * MenuManager's store event opens it, picking the tab and storing a callback that runs after the
 * store closes. Items paid with real money go through SDKManager, and the reward arrives in
 * payCallBack; items paid with in-game currency are charged and granted at once.
 * purchaseSuccessful is the shared step that credits the item, counts recharges and updates the
 * pack badges.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
/// <summary>
/// Serializable so each pack can be set up in the inspector: a shop id plus its two badge objects.
/// </summary>
[System.Serializable]
public class ShopDiamondItem{
	public GameObject firstBuy;
	public GameObject manyTimesBuy;
	public int id ;
}

public class StoreGroup : MonoBehaviour
{
	/// <summary>
	/// Run once after the store closes, then cleared on each enable.
	/// </summary>
	public System.Action closeCallback;
    public GameObject diamondActivatedBtn;
    public GameObject diamondUnactivatedBtn;

    public GameObject goldItemActivatedBtn;
    public GameObject goldItemUnactivatedBtn;

    public GameObject diamondGroup;
    public GameObject goldItemGroup;

	public GameObject content;
	public GameObject background;

    public ShopDiamondItem[] shopDiamondItems;


    public delegate void RechargeHandler(int number);
    /// <summary>
    /// Static, so any component can listen for recharges without holding a reference to the store.
    /// </summary>
    public static event RechargeHandler _rechargeHandler;
    /// <summary>
    /// The player's recharge total is updated before any listener runs.
    /// </summary>
    public static void OnRecharge(int number)
    {
        PlayerData.addPlayerTotalRecharge(number);//进行累计充值统计
        if (_rechargeHandler != null)
        {
            _rechargeHandler(number);
        }
    }

    /// <summary>
    /// Each enable starts on the diamond tab with no pending callback.
    /// </summary>
    void OnEnable()
    {
        SelectButtonTab(true);
        MenuManager._store += Handle_store;
		closeCallback = null;
    }

    private void Handle_extraGroup(bool isOpen)
    {
        
    }

    private void HandlerestoreTransactionsFinishedEvent()
    {
        
    }

    private void HandlerestoreTransactionsFailedEvent(string obj)
    {
        
    }

    private void Handle_openPackage(int id)
    {
       
    }


    void Handle_store(bool isOpen,bool isDiamondBtn,System.Action callback)
    {
        // A close reaches here too; only an open shows the store and keeps its close callback.
        if (!isOpen) return;
		content.SetActive (true);

        SelectButtonTab(isDiamondBtn);
        background.SetActive(true);
		closeCallback = callback;

        // A pack shows the firstBuy badge when isHasBuyDiamondItem reports true for its id, and
        // the manyTimesBuy badge otherwise.
        foreach (ShopDiamondItem sp in shopDiamondItems)
        {
            if (PlayerData.isHasBuyDiamondItem(sp.id))
            {
                sp.firstBuy.SetActive(true);
                sp.manyTimesBuy.SetActive(false);
            }
            else
            {
                sp.firstBuy.SetActive(false);
                sp.manyTimesBuy.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Exactly one tab is active at a time: its active button and content group are shown, while
    /// the other tab shows its inactive button.
    /// </summary>
    void SelectButtonTab(bool isDiamondBtn)
    {
        if (isDiamondBtn)
        {
            diamondActivatedBtn.SetActive(true);
            diamondUnactivatedBtn.SetActive(false);

            goldItemActivatedBtn.SetActive(false);
            goldItemUnactivatedBtn.SetActive(true);

            diamondGroup.SetActive(true);
            goldItemGroup.SetActive(false);
        }
        else
        {
            diamondActivatedBtn.SetActive(false);
            diamondUnactivatedBtn.SetActive(true);

            goldItemActivatedBtn.SetActive(true);
            goldItemUnactivatedBtn.SetActive(false);

            diamondGroup.SetActive(false);
            goldItemGroup.SetActive(true);
        }
    }

    void OnDisable()
    {
        MenuManager._store -= Handle_store;
    }

    public void CloseButton()
    {
		// This also raises the store event with isOpen false, which Handle_store ignores; the
		// panel is hidden here instead.
		MenuManager.OnStore (false, true, null);
		content.SetActive (false);
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0.0f);
        background.SetActive(false);
		// The callback runs last, after the store UI is already hidden.
		if (closeCallback != null) {
						closeCallback ();
				}
    }


    /// <summary>
    /// post 支付完成的回调
    /// </summary>
	public void payCallBack(string payId,PayStatus status,object data = null){
        // Expects the dictionary that BuyItem builds, with the keys "item" and "tranfrom" spelled
        // as they are; the status is not read.
        Dictionary<string,object> dataMap = data as Dictionary<string,object>;
        purchaseSuccessful(dataMap["item"] as ShopData);
        PurchaseEffectPlay(dataMap["tranfrom"] as Transform);
	}

	public void BuyItem(GameObject go) {
		// The button's GameObject name must be the numeric shop id; int.Parse throws if it is not.
		ShopData shopData = DataRead.getInstance ().getShopDataManager ().getShopData (int.Parse(go.name));
		// Money items return here at once, and the reward is granted later in payCallBack.
		if (shopData.priceType == ItemType.Money) {
            Dictionary<string,object> param = new Dictionary<string, object>();
            param.Add("item",shopData);
            param.Add("tranfrom",go.transform);
            SDKManager.getInstance().pay(shopData.id.ToString(),payCallBack,param);
        }else if(PlayerData.isResourceEnough(shopData.price,shopData.priceType)){
			PlayerData.SaveDiamonds (0, shopData.price,DiamondCost.BuyItem,go.name);
			purchaseSuccessful(shopData);
			PurchaseEffectPlay(go.transform);
		}
    }

    public void SelectDiamondTab()
    {
        SelectButtonTab(true);
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0.0f);
    }

    public void SelectGoldItemTab()
    {
        SelectButtonTab(false);
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0.0f);
    }

    public void ExtraCloseButton()
    {
        MenuManager.OnExtraGroup(false);
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0.0f);
    }

  


    private void PurchaseEffectPlay(Transform transform)
    {
        ParticleSystem go = ObjectBuffer.InstantiateObject("purchaseEffect", true).GetComponent<ParticleSystem>();
        // The effect takes the button's x and y but keeps its own z, so it stays at its usual
        // depth.
        go.transform.position = new Vector3(transform.position.x, transform.position.y, go.transform.position.z);
        go.Play();
        AudioManager.OnAudioPlay("Purchase", 1, 2, false, 0.0f);
    }
	private void purchaseFailedEvent (string error)
	{
		
	}
	
	private void purchaseCancelledEvent (string error)
	{
		
	}
    
    /**
	 * 购买成功，进行金钱
	 **/
	private void purchaseSuccessful(ShopData shop) { 
		// num starts at the item's base amount and may be doubled below before it is credited.
		int num = shop.num;
		// Only money purchases count toward recharges and affect the pack badges.
		if(shop.priceType == ItemType.Money){
			StoreGroup.OnRecharge(shop.price);
			// When isHasBuyDiamondItem reports true for this id, the amount is doubled, the
			// purchase is recorded and the badge switches to manyTimesBuy.
			if (PlayerData.isHasBuyDiamondItem(shop.id))
			{
				// Doubling, for example, turns 60 into 120.
				num += num;
				PlayerData.setHasBuyDiamondItem(shop.id);
				foreach (ShopDiamondItem sp in shopDiamondItems)
				{
					if (sp.id == shop.id)
					{
						sp.firstBuy.SetActive(false);
						sp.manyTimesBuy.SetActive(true);
					}
				}
			}
		}
		DataRead.getInstance().AddResource (shop.itemType, shop.itemId, num);
	}
}
