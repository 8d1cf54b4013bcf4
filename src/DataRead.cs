/*
 * Serves as a lazily created singleton that loads game tables and caches assets. On its first
 * call, each table getter loads Resources/Data/<name> as a TextAsset, AES-decrypts its text,
 * parses the JSON into a Hashtable and passes it to the matching manager's constructor. Later
 * calls return the stored manager. Some managers reach back through getInstance while being built,
 * as ChestDataManager does for equip data. It also caches sprites and prefabs from Resources, and
 * AddResource routes a granted item to the store for its type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DataRead
{
    public const bool isWorking = true;
    
	private static DataRead _dataRead=null;
	/// <summary>
	/// Creates the instance on first call; every manager and cache hangs off this one object.
	/// </summary>
	public static DataRead getInstance(){
		if (_dataRead == null) {
			_dataRead = new DataRead();
		}
		return _dataRead;
	}
    /// <summary>
    /// Only drops the static reference: the next getInstance builds a new instance whose managers
    /// reload their files on demand, while callers holding the old instance keep its caches.
    /// </summary>
    public void ClearAll()
    {
        _dataRead = null;
    }
	private Hashtable readStringFile(String fileName){
		// A missing asset leaves binAsset null, and reading its text then throws.
		TextAsset binAsset = (TextAsset)Resources.Load("Data/" + fileName);
        // The data files are stored encrypted, so the text must be decrypted before JSON parsing.
        string str = AES.AESDecrypt(binAsset.text);
		return JsonConvertor<Hashtable>.Json2Object (str);
	}
	//Equip data
	private EquipDataManager _equipDataManager;
	private void readEquipData(){
		Hashtable hashData=readStringFile("equip");
		_equipDataManager=new EquipDataManager(hashData);
	}
	/// <summary>
	/// Every table getter below follows the same pattern: read and parse once, then reuse.
	/// </summary>
	public EquipDataManager getEquipDataManager(){
		if(_equipDataManager==null){
			readEquipData();
		}
		return _equipDataManager;
	}

	//monster data
	private MonsterDataManager _monsterDataManager;
	private void readMonsterData(){
		Hashtable data=readStringFile("monster");
		_monsterDataManager=new MonsterDataManager(data);
	}
	public MonsterDataManager getMonsterDataManager(){
		if(_monsterDataManager==null){
			readMonsterData();
		}
		return _monsterDataManager;
	}

	//pass data
	private PassDataManager _passDataManager;
	private void readPassData(){
		Hashtable data=readStringFile("pass");
		_passDataManager=new PassDataManager(data);
	}
	public PassDataManager getPassDataManager(){
		if(_passDataManager==null){
			readPassData();
		}
		return _passDataManager;
	}
	

	//skillInfo Data
	private SkillInfoDataManager _skillInfoDataManager;
	private void readSkillData(){
		Hashtable data=readStringFile("skill");
		_skillInfoDataManager=new SkillInfoDataManager(data);
	}
	public SkillInfoDataManager getSkillInfoDataManager(){
		if(_skillInfoDataManager==null){
			readSkillData();
		}
		return _skillInfoDataManager;
	}
	
	//upequip data
	private UpEquipDataManager _upEquipDataManager;
	private void readUpEquipData(){
		Hashtable data=readStringFile("upEquip");
		_upEquipDataManager=new UpEquipDataManager(data);
	}
	public UpEquipDataManager getUpEquipDataManager(){
		if(_upEquipDataManager==null){
			readUpEquipData();
		}
		return _upEquipDataManager;
	}



	//backpacksell data
	private BackpackManager _backpackManager;
	/// <summary>
	/// The first call also runs allPutInOldIndex on the up-equip manager after the backpack manager
	/// exists, loading the upEquip file if needed.
	/// </summary>
	public BackpackManager getBackpackManager(){
		if (_backpackManager == null) {
			_backpackManager=new BackpackManager();
            getUpEquipDataManager().allPutInOldIndex();
		}
		return _backpackManager;
	}

	//player equip data
	private PlayerEquipManager _playerEquipManager;
	/// <summary>
	/// Built without a data file, unlike the table managers.
	/// </summary>
	public PlayerEquipManager getPlayerEquipManager(){
		if (_playerEquipManager == null) {
			_playerEquipManager=new PlayerEquipManager();
		}
		return _playerEquipManager;
	}

	private ShopDataManager _shopDataManager;
	private void readShopData(){
		Hashtable data=readStringFile("shop");
		_shopDataManager=new ShopDataManager(data);
	}
	public ShopDataManager getShopDataManager(){
		if (_shopDataManager == null){
			readShopData();
		}
		return _shopDataManager;
	}
	
	//Sign
	private SignDataManager _signDataManager;
	private void readSignData(){
		Hashtable data=readStringFile("sign");
		_signDataManager=new SignDataManager(data);
	}
	public SignDataManager getSignDataManager(){
		if (_signDataManager == null) {
			readSignData();
		}
		return _signDataManager;
	}

	//potions
	private PotionsDataManager _potionsDataManager;
	private void readPotionsData(){
		Hashtable data=readStringFile("potions");
		_potionsDataManager=new PotionsDataManager(data);
	}
	public PotionsDataManager getPotionsDataManager(){
		if (_potionsDataManager == null) {
			readPotionsData();
		}
		return _potionsDataManager;
	}	

	private GiftDataManager _giftDataManager;
	private void readGiftData(){
		Hashtable data=readStringFile("gift");
		_giftDataManager=new GiftDataManager(data);
	}
	public GiftDataManager getGiftDataManager(){
		if (_giftDataManager == null) {
			readGiftData();
		}
		return _giftDataManager;
	}
	
	//payPackage
	private PayPackageDataManager _payPackageDataManager;
	private void readPayPackageData(){
		Hashtable data=readStringFile("payPackage");
		_payPackageDataManager=new PayPackageDataManager(data);
	}
	public PayPackageDataManager getPayPackageDataManager(){
		if (_payPackageDataManager == null) {
			readPayPackageData();
		}
		return _payPackageDataManager;
	}

	//PetUp
	private PetUpDataManager _petUpDataManager;
	private void readPetUpData(){
		Hashtable data=readStringFile("petUp");
		_petUpDataManager=new PetUpDataManager(data);
	}
	public PetUpDataManager getPetUpDataManager(){
		if (_petUpDataManager == null) {
			readPetUpData();
		}
		return _petUpDataManager;
	}

    //OtherData
    private OtherDataManager _otherDataManager;    
    /// <summary>
    /// Also built without a data file.
    /// </summary>
    public OtherDataManager getOtherDataManager()
    {
        if (_otherDataManager == null)
        {
            _otherDataManager = new OtherDataManager();
        }
        return _otherDataManager;
    }

    //PayKeyData
    private PayKeyDataManager _payKeyDataManager;
    private void readPayKeyData()
    {
        Hashtable data = readStringFile("payKey");
        _payKeyDataManager = new PayKeyDataManager(data);
    }
    public PayKeyDataManager getPayKeyDataManager()
    {
        if (_payKeyDataManager == null)
        {
            readPayKeyData();
        }
        return _payKeyDataManager;
    }
    //TaskData
    private TaskDataManager _taskDataManager;
    private void readTaskData()
    {
        Hashtable data = readStringFile("task");
        _taskDataManager = new TaskDataManager(data);
    }
    
    //pet
    private PetManager _petManager;
    /// <summary>
    /// Reads the pet file on first call, like the table getters above.
    /// </summary>
    public PetManager getPetManager()
    {
        if (_petManager == null)
        {
            readPetData();
        }
        return _petManager;
    }
    private void readPetData()
    {
        Hashtable data = readStringFile("pet");
        _petManager = new PetManager(data);
    }   
    
    public TaskDataManager getTaskDataManager()
    {
        if (_taskDataManager == null)
        {
            readTaskData();
        }
        return _taskDataManager;
    }
    //CHOUJIANGData
    private ChestDataManager _chestDataManager;    
    /// <summary>
    /// The constructor looks up equip data through getInstance, so the equip file is read first if
    /// it is not loaded yet.
    /// </summary>
    public ChestDataManager getChestDataManager()
    {
        if (_chestDataManager == null)
        {
            Hashtable data = readStringFile("choujiang");
            _chestDataManager = new ChestDataManager(data);
        }
        return _chestDataManager;
    }

    //BLACKMARKETDATA
    private BlackMarketDataManager _blackMarketDataManager;
    public BlackMarketDataManager getBlackMarketDataManager()
    {
        if (_blackMarketDataManager == null)
        {
            Hashtable data = readStringFile("blackMarket");
            _blackMarketDataManager = new BlackMarketDataManager(data);
        }
        return _blackMarketDataManager;
    }    

    //SPRITE
    private Dictionary<string, Sprite> _spriteDict = new Dictionary<string, Sprite>();
    /// <summary>
    /// Tries, in order, an equip icon by model, a monster icon by model, the sprite cache, and then
    /// the SpriteRenderer sprite of the prefab at Resources/Images/&lt;key&gt;. It returns null
    /// when all of these fail. The first two steps load the equip and monster tables if needed.
    /// </summary>
    public Sprite getImageSprite(string key)
    {
        EquipData equip = getEquipDataManager().getEquipDataByModel(key);
        // A key that matches equipment never reaches the monster or Resources lookups.
        if(equip!=null)
            return equip.getEquipIconSprite();
        MonsterData monster =  getMonsterDataManager().getMonsterDataByModel(key);
        if(monster!=null){
            return monster.getMonsterIconSprite();
        }
        if (_spriteDict.ContainsKey(key))
        {
			return _spriteDict[key];
		}
        else
        {
            GameObject go = Resources.Load<GameObject>("Images/" + key);
            // Only found prefabs are cached, so a missing key is retried with a fresh load on
            // every call.
            if(go != null)
            {
                // Stores only the sprite, not the prefab that carried it.
                _spriteDict.Add(key, go.GetComponent<SpriteRenderer>().sprite);
                return _spriteDict[key];
            }
        }
        return null;
	}

	Dictionary<string, GameObject> _gameObjDict = new Dictionary<string,GameObject>();

	/// <summary>
	/// The key is a full Resources path with no Images/ prefix; found objects are cached by that
	/// path, and missing ones return null without being cached.
	/// </summary>
	public GameObject getGameObj(string key)
    {
		if (_gameObjDict.ContainsKey(key))
        {
			return _gameObjDict[key];
		}
        else
        {
			GameObject gameObj=Resources.Load<GameObject>(key);
			// Uses Unity's object truth test, which is false for null.
			if (gameObj)
            {
				GameObject.DontDestroyOnLoad(gameObj);
				_gameObjDict[key] = gameObj;
        	}
        	return gameObj;
        }
    }
    /// <summary>
    /// 增加资源
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="itemId"></param>
    /// <param name="number"></param>
    public void AddResource(ItemType itemType, int itemId, int number)
    {
        // Gold and diamonds ignore itemId, while potions and equipment first resolve their data by
        // itemId. Any other ItemType, such as None, adds nothing.
        switch (itemType)
        {
            case ItemType.Gold:
                PlayerData.SaveCoins(number, 0, GoldCost.UNKNOWN, null);
                break;
            case ItemType.Diamond:
                PlayerData.SaveDiamonds(number, 0, DiamondCost.UNKNOWN, null);
                break;
            case ItemType.Potions:
                PotionsData potionsData = getPotionsDataManager().getPotionsData(itemId);
                PotionManager.SetPotionCount(potionsData.potionsType, number, 0);
                break;
            case ItemType.Equip:
                EquipData equipData = getEquipDataManager().getEquipDataById(itemId);
                InvertroyManager.AddItem(equipData, number);
                break;
            case ItemType.Pet_Fragment:
                // Pet fragments go to the pet manager, which loads the pet file on first use.
                getPetManager().addPetFragment(itemId,number);
                break;
        }
    }
}
