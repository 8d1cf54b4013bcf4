/*
 * Shows and hides the panel for buying a full energy refill with diamonds. It reacts to
 * EnergyManager's open and close events, and subscribes to them only while the component is
 * enabled. On opening, it fills in the remaining daily recoveries and the price, and chooses which
 * button to show. OkButton charges the diamonds and refills energy, or shows the
 * not-enough-diamonds tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddEnergyGroup : MonoBehaviour {

	public GameObject group;
	public Image backGround;
	public GameObject connectMask;
	public GameObject buyButton;
	public GameObject cantBuyButton;
	public Text timesText;
	public Text priceText;
	/// <summary>
	/// Indexed by remaining recoveries minus one: with 1 left the refill costs 500, with 5 left it
	/// costs 50, so earlier refills in a day are cheaper.
	/// </summary>
	int[] price = new int[]{500,300,200,100,50};

	void OnEnable()
	{
		EnergyManager._openAddEnergyGroup += Handle_openAddEnergyGroup;
		EnergyManager._closeAddEnergyGroup += Handle_closeAddEnergyGroup;
	}

	void Handle_closeAddEnergyGroup ()
	{
		EnergyManager.OnOpenAddEnergyGroup (false);
		group.SetActive (false);
		StartCoroutine (SlashTools.BackGroundSwitch (backGround, 0));
	}

	void Handle_openAddEnergyGroup ()
	{
		ArenaManager.CanNotConnect = false;
		group.SetActive (true);
		StartCoroutine (SlashTools.BackGroundSwitch (backGround, 0.75f));
		int times=PlayerData.EnergyRecoverTimes.GetTimes();
		int pPrice=0;
		if(times>0)
		{
			pPrice=price[times-1];
			buyButton.SetActive(true);
			cantBuyButton.SetActive(false);
		}
		else
		{
			// With no recoveries left, the first price is shown only as text, and the buy button
			// is replaced by the disabled one.
			pPrice=price[0];
			buyButton.SetActive(false);
			cantBuyButton.SetActive(true);
		}

		timesText.text="今日可用恢复次数："+times.ToString("0");
		priceText.text="是否花费"+pPrice+"钻石回复体力";
	}

	void OnDisable()
	{
		EnergyManager._openAddEnergyGroup -= Handle_openAddEnergyGroup;
		EnergyManager._closeAddEnergyGroup -= Handle_closeAddEnergyGroup;
	}

	public void CloseButton()
	{
		EnergyManager.OnCloseAddEnergyGroup ();
		AudioManager.OnAudioPlay ("Button01");
	}

	public void OkButton()
	{
		// Uses the same index as the panel, so the amount charged matches the price that was
		// displayed.
		int pPrice=price[PlayerData.EnergyRecoverTimes.GetTimes()-1];
		if(PlayerData.MyDiamonds>=pPrice)
		{
			PlayerData.EnergyRecoverTimes.delTimes();
			PlayerData.SetFullEnergy();
			PlayerData.SaveDiamonds(0,pPrice,DiamondCost.BuyEnergy,null);
			EnergyManager.OnCloseAddEnergyGroup();
		}
		else
		{
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Diamonds,true);
		}
	}
}
