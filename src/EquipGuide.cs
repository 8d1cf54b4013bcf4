/*
 * Shows a details panel for one piece of equipment and where it drops. On enable it hides the Hand
 * marker and drops from gotoBuyEquip each item whose hero gift status equals 1. It then wires
 * closing onto the fight and buy buttons and shows item 1046 in the weapon tab. selectItem fills
 * the text fields and picks one of three footers: fight when the drop level is cleared, a buy
 * button for items in gotoBuyEquip, otherwise the cannot-fight marker. The buy button closes this
 * panel and opens the gift or hero gift screen at a fixed tab.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EquipGuide : MonoBehaviour
{
		public Text damage;
		// 伤害
		public Text str;
		// 力量
		public Text agi;
		// 敏捷
		public Text intelligence;
		public Text sta;
		// 知力
		public Text name;
		// 名称
		public Text zhiye;
		// 适用职业
		public Text addExp;
		// 经验加成
		public Text toExp;
		//可分解经验
		public Text from;
		// 掉落地点
		public Image selectIcon;
		// 选中图标
		public GameObject weaponContent;
		public GameObject offhandContent;
		public GameObject clothContent;		
		public GameObject capContent;
		public GameObject ringContent;
		public ScrollRect scrollRect;
		public List<Color> itemColors;
		public GameObject canFight;
		public GameObject cantFight;
		public GameObject gotoBuy;
		private int levelId;
		public GameObject weaponBtn;
		public GameObject ringBtn;
		public GameObject clothBtn;
		public GameObject offhandBtn;
		public GameObject capBtn;
		public GameObject weaponSelectBtn;
		public GameObject ringSelectBtn;
		public GameObject clothSelectBtn;
		public GameObject offhandSelectBtn;
		public GameObject capSelectBtn;
		/// <summary>
		/// Item ids that get a buy button; heroGiftFilter overwrites entries with -1 in this
		/// instance's array so they stop matching.
		/// </summary>
		int[] gotoBuyEquip = {1205,1324,1214,1412,1325,1027,1028,1029,1030,1046};
		public void selectItem(int id)
		{
				PassData passData = null;
				EquipData equipData = DataRead.getInstance().getEquipDataManager().getEquipDataById(id);
				// The first listed drop level is used; when the item has none, the first drop
				// level of its resolvedFragmentId is used instead, so that lookup must return at
				// least one entry.
				var passes = DataRead.getInstance().getPassDataManager().getEquipIdDropPass(id);
				if (passes.Count != 0)
						passData = passes[0];
				else
				{
						passData = DataRead.getInstance().getPassDataManager().getEquipIdDropPass(equipData.resolvedFragmentId)[0];
				}
				List<Characters> zhiyes = equipData.getEquips().classType;
				// Kept for OpenReceivePanel, which opens the level last shown.
				levelId = passData.levelID;
				string zyTmp = string.Empty;
				foreach (Characters c in zhiyes)
				{
						if (c == Characters.Warrior)
								zyTmp += " 战士";
						else if (c == Characters.Mage)
								zyTmp += " 法师";
						else if (c == Characters.Archer)
								zyTmp += " 弓箭手";
						else if (c == Characters.Assassin)
								zyTmp += " 刺客";
				}
				
				from.text = "在" + passData.levelName + "掉落";
				zhiye.text = zyTmp;
				name.text = equipData.name;
				// Quality starts at 1, so quality 1 takes itemColors[0]; itemColors needs at least
				// as many entries as the highest quality.
				name.color = itemColors[equipData.quality - 1];
				// Shows the physical range when danmageUp is above 0, else the magic range; e.g.
				// danmageDown 5 and danmageUp 9 show "5-9".
				damage.text = equipData.danmageUp > 0 ? 
						equipData.danmageDown + "-" + equipData.danmageUp : 
						equipData.magicDanmageDown + "-" + equipData.magicDanmageUp;
				str.text = equipData.str.ToString();
				agi.text = equipData.agi.ToString();
				sta.text = equipData.sta.ToString();
				intelligence.text = equipData.mag.ToString();
				addExp.text = equipData.expMult + "%";
				toExp.text = equipData.equipExp.ToString();
				selectIcon.sprite = equipData.getEquipIconSprite();
				if (LevelInfos.passIsClear(passData.levelID))
				{
						canFight.SetActive(true);
						cantFight.SetActive(false);
						gotoBuy.SetActive(false);
            
				}
				else
				{
						
						// Each non-matching id sets the cannot-fight state, while a match
						// overrides it and breaks out, so an id not in the list ends in the
						// cannot-fight state.
						foreach (int equipId in gotoBuyEquip)
						{
								if (id == equipId)
								{
										// Drops an earlier item's listener and keeps the close.
										this.gotoBuy.GetComponent<Button>().onClick.RemoveAllListeners();
										this.gotoBuy.GetComponent<Button>().onClick.AddListener(() => this.close());
										// Ids in this chain open the gift screen at a tab and
										// vertical scroll position; the four checks below open the
										// hero gift screen at a tab instead.
										if(id == 1205)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener(()=>openGiftManager(4,-220));							
                    else if(id == 1324)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener(()=>openGiftManager(0,-220));
                    else if(id == 1214)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener(()=>openGiftManager(3,-220));
                    else if(id == 1412)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener(()=>openGiftManager(3,-12));
                    else if(id == 1046)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener(()=>openGiftManager(3,410));
                     else if(id == 1325)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener(()=>openGiftManager(3,211));
                    if(id == 1029)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener (() => openHeroGiftManager(2));
										if(id == 1027)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener (() => openHeroGiftManager(0));
										if(id == 1030)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener (() => openHeroGiftManager(1));
										if(id == 1028)
                    this.gotoBuy.GetComponent<Button>().onClick.AddListener (() => openHeroGiftManager(3));
										
                    gotoBuy.SetActive(true);
										cantFight.SetActive(false);
										break;
								}
								else
								{
										gotoBuy.SetActive(false);
										cantFight.SetActive(true);
								}

						}
						canFight.SetActive(false);
				
				}
				
		}
		
		/// <summary>
		/// 选择物品事件
		/// </summary>
		/// <param name="go">Go.</param>
		public void selectItem(GameObject go)
		{
				// The object's name must be the item id; int.Parse throws on a non-numeric name.
				this.selectItem(int.Parse(go.name));
		}
		
		/// <summary>
		/// 前往领取列表面板
		/// </summary>
		public void OpenReceivePanel()
		{
        // PreInit is called before Init, and the result is stored in Manager before
        // MenuManager.OnLevelInfo is raised.
        LevelInfos info = new LevelInfos();
        info.PreInit(this.levelId);
        info.Init(this.levelId);
        Manager.levelInfo = info;
        Manager.levelId = info.levelID;
        MenuManager.OnLevelInfo(info);
		}
		/// <summary>
		/// 选择Tab事件(武器,衣服,帽子等)
		/// </summary>
		/// <param name="tabName">Tab name.</param>
		public void selectTab(string tabName)
		{
		    // Every tab is first reset to its unselected button; showItems then switches on the
		    // chosen one.
		    weaponBtn.SetActive(true);
		    clothBtn.SetActive(true);
		    ringBtn.SetActive(true);
		    offhandBtn.SetActive(true);
		    capBtn.SetActive(true);
		    weaponSelectBtn.SetActive(false);
		    offhandSelectBtn.SetActive(false);
		    capSelectBtn.SetActive(false);
		    clothSelectBtn.SetActive(false);
		    ringSelectBtn.SetActive(false);
            this.showItems(tabName);
		}
		
		/// <summary>
		/// 展示内容
		/// </summary>
		/// <param name="tabName">Tab name.</param>
		private void showItems(string tabName)
		{
                weaponContent.SetActive(false);
				offhandContent.SetActive(false);
				clothContent.SetActive(false);	
				capContent.SetActive(false);
				ringContent.SetActive(false);
				// A tabName other than these five leaves every content hidden and
				// scrollRect.content as it was.
				if (tabName == "weapon")
				{
        				weaponSelectBtn.SetActive(true);
				        weaponContent.SetActive(true);
				        this.scrollRect.content = weaponContent.GetComponent<RectTransform>();
				}	
				else if (tabName == "offhand")
				{
        				offhandSelectBtn.SetActive(true);
				        offhandContent.SetActive(true);
				        scrollRect.content = offhandContent.GetComponent<RectTransform>();
				}	
				else if (tabName == "cap")
				{
        				capSelectBtn.SetActive(true);
						capContent.SetActive(true);
				        scrollRect.content = capContent.GetComponent<RectTransform>();
				}	
				else if (tabName == "cloth")
				{
      					clothSelectBtn.SetActive(true);
						clothContent.SetActive(true);
				        this.scrollRect.content = clothContent.GetComponent<RectTransform>();
				}
				else if (tabName == "ring")
				{
      					ringSelectBtn.SetActive(true);
						ringContent.SetActive(true);
				        this.scrollRect.content = ringContent.GetComponent<RectTransform>();
				}
				
						
		}
		
		private void heroGiftFilter()
		{
			// Assumes HeroGfitManager.HeroKeys and HeroWeapons line up by index and have at least
			// four entries; a status of 1 removes that hero's weapon from gotoBuyEquip.
			for(int i = 0; i < 4; i++)
			{
				if(PlayerData.getHeroGiftStatus(HeroGfitManager.HeroKeys[i]) == 1)
				{
					for(int j = 0; j < this.gotoBuyEquip.Length; j++)
					{
						if(gotoBuyEquip[j] == HeroGfitManager.HeroWeapons[i])
						gotoBuyEquip[j] = -1;
					}
				}
			}
			
		}
		
		void OnEnable()
		{
			// Hides the image on the object tagged Hand; close later re-enables the one tagged
			// Hand1, which is a different tag.
			this.closeHand();
			this.heroGiftFilter();
			this.canFight.GetComponent<Button>().onClick.AddListener(() => this.close());
			this.gotoBuy.GetComponent<Button>().onClick.AddListener(() => this.close());	
		    // selectItem runs after heroGiftFilter, so its buy check already sees the filtered
		    // list.
		    this.selectItem(1046);
		    this.selectTab("weapon");
		}
		
		//关闭面板
		public void close()
		{
				var hand = GameObject.FindGameObjectWithTag("Hand1");
				if (hand != null)
						hand.GetComponent<Image>().enabled = true;
        // Destroy takes effect at the end of the frame, so openGiftManager and openHeroGiftManager
        // can still open the next screen after calling close.
        Destroy(this.gameObject);
        
		}
		
		void openHeroGiftManager(int index)
		{
				this.close();
				var gift = UIController.Instance.showHeroGiftCamera().GetComponent<HeroGfitManager>();
				gift.Show(index);
				
		}
		
		void openGiftManager(int index,int y)
		{
				this.close();
				var gift = UIController.Instance.showGiftCamera().GetComponent<GiftManager>();
				// Only tabs 3 and 4 also use the scroll position y; other tabs ignore it.
				gift.setTabAndPostion(index,y);
		}
		
		void closeHand()
		{
				var hand = GameObject.FindGameObjectWithTag("Hand");
				if (hand != null)
						hand.GetComponent<Image>().enabled = false;
		}
}
