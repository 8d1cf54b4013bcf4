/*
 * Draws one backpack cell from its Backpack record and turns a click on that cell into a selection
 * in InvertroyManager. Awake names the cell's images after its index, and InvertroyManager later
 * reads that number back from the star image's name. upSlot must be called before clicks work,
 * because Down and the manager both read the back field it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventroySlot : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler{


	public ItemTip itemTip;
	bool isPickUp;
	public Image star;
	public Image bg;
	public Image icon;
	public Color selectColor;
	public GameObject fragment;
	public Image lvIcon;
	public Text numTxt;
	public int index;
	[HideInInspector]
	public Backpack back;

	/// <summary>
	/// The manager parses these names with Convert.ToInt32, so index must stay a plain integer
	/// string.
	/// </summary>
	protected void Awake()
	{
		bg.name = index.ToString ();
		icon.name = index.ToString ();
		star.name = index.ToString ();
	}
	// Use this for initialization
	protected void Start () {
	}
	protected void OnEnable () {
	}

	/// <summary>
	/// Example: an equip with level 3 and star 2 gets lvIcon "+2" and star "item_star2"; level 1 or
	/// star 0 get sprite "0". The fragment marker is only changed for equips, so empty and
	/// non-equip cells keep its previous state.
	/// </summary>
	public void upSlot(Backpack backInfo)
	{
		back = backInfo;
		if(back.count == 0)
		{
			SlashTools.SetSprite(star,"0");
			SlashTools.SetSprite(icon,"0");
			SlashTools.SetSprite(lvIcon,"0");
			numTxt.text = string.Empty;
		}
		else {
			if ( back.itemType == ItemType.Equip )
			{
				MyEquip equip = back.myEquip;
				if(equip.getEquipData().equipType == EquipType.Fragment)
				{
					fragment.SetActive(true);
				}
				else{
					fragment.SetActive(false);
				}
				string iconName = equip.getEquipData().model;
				SlashTools.SetSprite(icon,iconName);
				if(equip.level > 1)
				{
					SlashTools.SetSprite(lvIcon,"+"+(equip.level-1).ToString());
				}
				else{
					SlashTools.SetSprite(lvIcon,"0");
				}

				if(equip.star >= 1)
				{
					SlashTools.SetSprite(star,"item_star"+equip.star);
				}
				else{
					SlashTools.SetSprite(star,"0");
				}
			}else
			{
				SlashTools.SetSprite(icon,ItemData.getImageName(back.itemType,back.id));
				SlashTools.SetSprite(lvIcon,"0");
				SlashTools.SetSprite(star,"0");
			}
			// A single item shows no number; only stacks above one do.
			if(back.count> 1){
				numTxt.text = back.count.ToString();
			}else{
				numTxt.text = string.Empty;
			}
		}
	}



	void Handle_playerSet (bool isOpen)
	{
	}

	protected void OnDisable () {
	}
	public void OnPointerDown (PointerEventData eventData)
	{
	}

	public void OnPointerUp (PointerEventData eventData)
	{
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Down is skipped only while the tutorial is active on a level other than 2.
		if(Manager.TargetLevel != 2)
			if(DataRead.getInstance().getOtherDataManager().isTutorial()){
				return ;
			}
			Down();
	}
	
	/// <summary>
	/// Only a cell whose star sprite is not the empty-grid sprite opens details; dress mode
	/// selects it as a package item, any other mode as an upgrade-package item.
	/// </summary>
	public void Down () {
		if(star.sprite.name != MySettings.emptyGridName)
		{
			if( InvertroyManager.operType == OperType.dress){
				InvertroyManager.SetSelectSlot(star, SelectItemType.InPackage);
			}else{
				InvertroyManager.SetSelectSlot(star, SelectItemType.InEquipUpPackage);
			}

			MenuManager.OnTapEquip(true);
		}
		
	}

	
	public void Drag () {
	}
	
	public void Enter () {
	}
	
	public void Exit () {
	}
	
	
	public void Up () {
	}
}
