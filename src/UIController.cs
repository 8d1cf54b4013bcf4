/*
 * Keeps one instance per UI prefab: each panel is created on first show, then either hidden or
 * destroyed on close. The instances are cached in private fields, and a show method reuses the
 * cached object while it exists or calls addUI otherwise. Other components reach the controller
 * through the static Instance, which is set only in Start, so callers such as BattleContext.Start
 * depend on this Start having run first. The controller also tracks a server time fetch: a delayed
 * start call, OnApplicationFocus and Update drive refreshServerTime, which shares its in-progress
 * and success flags with timeData.
 */
using UnityEngine;
using System;
public class UIController : MonoBehaviour
{   
    private static UIController _Instance;
	public GameObject PlayerSelectCameraPrefabs;
	GameObject PlayerSelectCameraGO;

	public GameObject PlayerInfoCameraPrefabs;
	GameObject PlayerInfoCameraGO;

	public GameObject UICameraPrefabs;
	GameObject UICameraGO;

	public GameObject equipUpCameraPrefabs;
	GameObject equipUpCameraGO;

	public GameObject LevelCameraPrefabs;
	GameObject LevelCameraGO;

	public GameObject TipCameraPrefabs;
	GameObject TipCameraGO;

	public GameObject BattleUICamarePrefabs;
	GameObject BattleUICamareGO;

	public GameObject SmallTipCameraPrefabs;
	GameObject SmallTipCameraGO;

	public GameObject GiftCameraPrefabs;
	GameObject GiftCameraGO;

	public GameObject MissionCameraPrefabs;
	GameObject MissionCameraGO;

	public GameObject RankCameraPrefabs;
	GameObject RankCameraGO;

	public GameObject towerCameraPrefabs;
	GameObject towerCameraGO;

	public GameObject TreasureCameraPrefabs;
	GameObject TreasureCameraGO;

	public GameObject EquipGuideCameraPrefabs;
	GameObject EquipGuideCameraGO;

	public GameObject HeroGiftCameraPrefabs;
	GameObject HeroGiftCameraGO;

	public GameObject PetCameraPrefabs;
	GameObject PetCameraGO;

	public GameObject TopBarCameraPrefabs;
	GameObject TopBarCameraGo;


	/// <summary>
	/// Read once when the component is created. Its isGetTiming and isGetSeverTime flags decide
	/// whether a new fetch may start and whether Update retries.
	/// </summary>
	private ServerTimeData timeData = DataRead.getInstance ().getOtherDataManager ().timeData;

	/// <summary>
	/// Counts frames while no server time is held and no fetch is running. It is reset to 0 only
	/// when a fetch actually starts.
	/// </summary>
	private int idleFrameCount = 0;
	private int index =0;

	public GameObject ChestCameraPrefabs;
	GameObject ChestCameraGO;

	public GameObject BlackMarketCameraPrefabs;
	GameObject BlackMarketCameraGO;

    void Start()
    {
        // Keeps the controller alive across scene loads. Panels made by addUI are not kept, so
        // after a load their fields compare equal to null and the next show creates them again.
        DontDestroyOnLoad(this);
        _Instance = this;    

        // Lets the player loop keep running when the app loses focus.
        Application.runInBackground = true;

		// Invoke finds the method by its name, so renaming startRefreshServerTime silently drops
		// the first fetch, which runs two seconds after Start.
		Invoke ("startRefreshServerTime",2);
    }

	public static UIController Instance {
		get{ 
			return _Instance;
		}
	}

	/// <summary>
	/// Destroys every cached panel and, by default, the controller's own object too. Pass false to
	/// clear only the panels.
	/// </summary>
	public void destoryAll(bool isDestoryThis = true){
		DestoryThis (PlayerSelectCameraGO);
		DestoryThis (PlayerInfoCameraGO);
		DestoryThis (UICameraGO);
		DestoryThis (equipUpCameraGO);
		DestoryThis (LevelCameraGO);
		DestoryThis (TipCameraGO);
		DestoryThis (BattleUICamareGO);
		DestoryThis (SmallTipCameraGO);
		DestoryThis (GiftCameraGO);
		DestoryThis (MissionCameraGO);
		DestoryThis (RankCameraGO);
		DestoryThis (towerCameraGO);
		DestoryThis (TreasureCameraGO);
		DestoryThis (EquipGuideCameraGO);
		DestoryThis (HeroGiftCameraGO);
		DestoryThis (PetCameraGO);
		DestoryThis (TopBarCameraGo);
		DestoryThis (ChestCameraGO);
		DestoryThis (BlackMarketCameraGO);
		if (isDestoryThis) {
			DestoryThis (this.gameObject);
		}
	}

	/// <summary>
	/// Skips fields that were never filled or whose object is already gone, since Unity's == treats
	/// destroyed objects as null.
	/// </summary>
	private void DestoryThis(GameObject go){
		if (go != null) {
			Destroy (go);
		}
	}

    /// <summary>
    /// Reactivates or creates the selector, then tells MenuManager that the selector is open.
    /// </summary>
    public void showPlayerSelectCamera()
    {
        if (PlayerSelectCameraGO == null)
        {
            PlayerSelectCameraGO =  addUI(PlayerSelectCameraPrefabs);
        }
        else
        {
            PlayerSelectCameraGO.SetActive(true);
        }
		MenuManager.OnPlayerSelector (true);
    }

    /// <summary>
    /// Hides the panel rather than destroying it, so the next show reuses the same instance and its
    /// state. The closed notice is sent even if nothing was ever shown.
    /// </summary>
    public void closePlayerSelectCamera()
    {
        if (PlayerSelectCameraGO != null)
        {
            PlayerSelectCameraGO.SetActive(false);
        }
		MenuManager.OnPlayerSelector (false);
    }

    public GameObject showPlayerInfoCamera()
    {
		// The mode is set before the panel is created or reactivated, so it already reads dress
		// when the panel's components run.
		InvertroyManager.operType = OperType.dress;
        if (PlayerInfoCameraGO == null)
        {
            PlayerInfoCameraGO= addUI(PlayerInfoCameraPrefabs);
        }
        else
        {
            PlayerInfoCameraGO.SetActive(true);
        }
		MenuManager.OnPlayerSet (true);
		return PlayerInfoCameraGO;
    }

    public void closePlayerInfoCamera()
    {
        if (PlayerInfoCameraGO != null)
        {
            PlayerInfoCameraGO.SetActive(false);
        }
		MenuManager.OnPlayerSet (false);
    }

    public void showUICamera()
    {
        if (UICameraGO == null)
        {
            UICameraGO = addUI(UICameraPrefabs);
        }
        else
        {
            UICameraGO.SetActive(true);
        }
    }
    public void closeUICamera()
    {
        if (UICameraGO != null)
        {
            UICameraGO.SetActive(false);
        }
    }

    public void showUpEquipCamera()
    {
		// Set to upgrade before the panel appears, for the same reason as in showPlayerInfoCamera.
		InvertroyManager.operType = OperType.upgrade;
        if (equipUpCameraGO == null)
        {
            equipUpCameraGO = addUI(equipUpCameraPrefabs);
        }
        else
        {
            equipUpCameraGO.SetActive(true);
        }
    }

    public void closeUpEquipCamera()
    {
        if (equipUpCameraGO != null)
        {
            equipUpCameraGO.SetActive(false);
        }
    }

    public void showLevelCamera()
    {
        if (LevelCameraGO == null)
        {
            LevelCameraGO = addUI(LevelCameraPrefabs);
        }
        else
        {
            LevelCameraGO.SetActive(true);
        }

		// The open notice is delayed 0.1 seconds. A second show within that time queues a second
		// notice.
		Invoke ("noticeOpenLevel",0.1f);
    }

	private void noticeOpenLevel(){
		MenuManager.OnOpenLevel ();
	}

    public void closeLevelCamera()
    {
        if (LevelCameraGO != null)
        {
            LevelCameraGO.SetActive(false);
        }
    }

	public void showTipCamera(){
		if (TipCameraGO == null) {
			TipCameraGO = addUI (TipCameraPrefabs);
		} else {
			TipCameraGO.SetActive(true);
		}
		// Always brings up the top bar as well; closing the tip leaves the top bar showing.
		showTopBarCamera ();
	}

	public void closeTipCamera(){
		if (TipCameraGO != null) {
			TipCameraGO.SetActive(false);
		}
	}
	public void showBattleUICamare()
	{
		if (BattleUICamareGO == null)
		{
			BattleUICamareGO = addUI(BattleUICamarePrefabs);
		}
		else
		{
			BattleUICamareGO.SetActive(true);
		}
	}
	/// <summary>
	/// From here on, close methods destroy the instance instead of hiding it, so the next show
	/// builds a fresh copy from the prefab. Destroy takes effect at the end of the frame, so a show
	/// in the same frame still finds the old object.
	/// </summary>
	public void closeBattleUICamare()
	{
		if (BattleUICamareGO != null)
		{
			Destroy(BattleUICamareGO);
		}
	}

	public void showSmallTipCamera()
	{
		if (SmallTipCameraGO == null)
		{
			SmallTipCameraGO = addUI(SmallTipCameraPrefabs);
		}
		else if(!SmallTipCameraGO.activeSelf)
		{
			SmallTipCameraGO.SetActive(true);
		}
	}
	public void closeSmallTipCamera()
	{
		if (SmallTipCameraGO != null)
		{
			Destroy(SmallTipCameraGO);
		}
	}


	/// <summary>
	/// Returns the live instance, which may be a newly created copy, so callers can set it up.
	/// </summary>
	public GameObject showGiftCamera()
	{
		if (GiftCameraGO == null)
		{
			GiftCameraGO = addUI(GiftCameraPrefabs);
		}
		else if(!GiftCameraGO.activeSelf)
		{
			GiftCameraGO.SetActive(true);
		}
		return GiftCameraGO;
	}
	public void closeGiftCamera()
	{
		if (GiftCameraGO != null)
		{
			Destroy(GiftCameraGO);
		}
	}

	public void showMissionCamera()
	{
		if (MissionCameraGO == null)
		{
			MissionCameraGO = addUI(MissionCameraPrefabs);
		}
		else if(!MissionCameraGO.activeSelf)
		{
			MissionCameraGO.SetActive(true);
		}
	}
	public void closeMissionCamera()
	{
		if (MissionCameraGO != null)
		{
			Destroy(MissionCameraGO);
		}
	}

	public void showRankCamera()
	{
		if (RankCameraGO == null)
		{
			RankCameraGO = addUI(RankCameraPrefabs);
		}
		else if(!RankCameraGO.activeSelf)
		{
			RankCameraGO.SetActive(true);
		}
	}
	public void closeRankCamera()
	{
		if (RankCameraGO != null)
		{
			Destroy(RankCameraGO);
		}
	}

	public void showtowerCamera()
	{
		if (towerCameraGO == null)
		{
			towerCameraGO = addUI(towerCameraPrefabs);
		}
		else if(!towerCameraGO.activeSelf)
		{
			towerCameraGO.SetActive(true);
		}
	}
	public void closeTowerCamera()
	{
		if (towerCameraGO != null)
		{
			Destroy(towerCameraGO);
		}
	}

	public void showTreasureCamera()
	{
		if (TreasureCameraGO == null)
		{
			TreasureCameraGO = addUI(TreasureCameraPrefabs);
		}
		else if(!TreasureCameraGO.activeSelf)
		{
			TreasureCameraGO.SetActive(true);
		}
	}
	public void closeTreasureCamera()
	{
		if (TreasureCameraGO != null)
		{
			Destroy(TreasureCameraGO);
		}
	}

	public void showEquipGuideCamera()
	{
		if (EquipGuideCameraGO == null)
		{
			EquipGuideCameraGO = addUI(EquipGuideCameraPrefabs);
		}
		else if(!EquipGuideCameraGO.activeSelf)
		{
			EquipGuideCameraGO.SetActive(true);
		}
	}
	public void closeEquipGuideCamera()
	{
		if (EquipGuideCameraGO != null)
		{
			Destroy(EquipGuideCameraGO);
		}
	}

	public GameObject showHeroGiftCamera()
	{
		if (HeroGiftCameraGO == null)
		{
			HeroGiftCameraGO = addUI(HeroGiftCameraPrefabs);
		}
		else if(!HeroGiftCameraGO.activeSelf)
		{
			HeroGiftCameraGO.SetActive(true);
		}
		return HeroGiftCameraGO;
	}
	public void closeHeroGiftCamera()
	{
		if (HeroGiftCameraGO != null)
		{
			Destroy(HeroGiftCameraGO);
		}
	}

	public GameObject showPetCamera(){
		if (PetCameraGO == null)
		{
			PetCameraGO = addUI(PetCameraPrefabs);
		}
		else if(!PetCameraGO.activeSelf)
		{
			PetCameraGO.SetActive(true);
		}
		return PetCameraGO;
	}
	public void closePetCamera()
	{
		if (PetCameraGO != null)
		{
			Destroy(PetCameraGO);
		}
	}

	/// <summary>
	/// Returns the bar so callers can reach it; showTipCamera also calls this.
	/// </summary>
	public  GameObject showTopBarCamera(){
		if (TopBarCameraGo == null)
		{
			TopBarCameraGo = addUI(TopBarCameraPrefabs);
		}
		else if(!TopBarCameraGo.activeSelf)
		{
			TopBarCameraGo.SetActive(true);
		}
		return TopBarCameraGo;
	}

	public void closeTopBarCamera()
	{
		if (TopBarCameraGo != null)
		{
			Destroy(TopBarCameraGo);
		}
	}

	/// <summary>
	/// Instantiates the prefab at the scene root with the prefab's own layer and returns the copy
	/// for caching. An unassigned prefab field makes Instantiate throw.
	/// </summary>
	public GameObject addUI(GameObject ui, GameObject parent = null)
	{
		GameObject instance = GameObject.Instantiate(ui);
		parent = null;
		if (null != parent)
		{
			instance.transform.parent = parent.transform;
			instance.layer = parent.layer;
		}

		// return the instance
		return instance;
	}

	/** 
	 * Called when the application pauses.
	 * @param isFocus app will be paused once isFocus = false, or resumed with isFocus = true.
	 */  
	void OnApplicationFocus(bool isFocus)  
	{  
		// Refreshes only after Start has set the instance, so a focus event that comes before
		// Start does not start a fetch.
		if (isFocus && _Instance != null)
		{
			refreshServerTime();
		}  
	}  

	//啟動的時候更新一次時間
	void startRefreshServerTime(){ 
		refreshServerTime ();
	}

	/// <summary>
	/// With isNotice true, an offline call records FAIL with the local clock and shows the
	/// RequireNetWork tip. Update passes false, so its silent retries do neither.
	/// </summary>
	public void refreshServerTime(bool isNotice = true){ 
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			//判斷是否正在獲取時間，如果沒有執行獲取時間的方法，
			if (!timeData.isGetTiming) { 
				// The flag is set before the coroutine starts, so a second call from focus or
				// Update cannot start a parallel request.
				timeData.isGetTiming = true;
				idleFrameCount = 0;
				// timeData.setServerTime is passed to UnixTime.GetServerTime as its callback.
				StartCoroutine (UnixTime.GetServerTime (timeData.setServerTime));
			}
		} else{
			if (isNotice) {
				timeData.setServerTime (ServerTimeStatus.FAIL, System.DateTime.Now);
				SmallTipsManager.OnShowSmallTip (SmallTipType.RequireNetWork);
			}
		}
	}

	//檢查時間是否成功獲取，如果超過120幀，試圖重新獲取時間
	void Update() { 
		// Example: with both flags false from frame 0, the counter reaches 121 after 121 frames.
		// On the next such frame, 121 > 120 triggers a silent refresh, which resets the counter to
		// 0 if a fetch starts. While offline nothing resets it, so an attempt is made every frame.
		if (!timeData.isGetSeverTime && !timeData.isGetTiming) {
			//超過120幀沒有得到服務器時間，重新刷新
			if (idleFrameCount > 120) { 
				refreshServerTime (false);
			} else {
				idleFrameCount++;
			}
		}
	}

	public void showChestCamera()
	{
		if (ChestCameraGO == null)
		{
			ChestCameraGO =addUI(ChestCameraPrefabs);
		}
		else if(!ChestCameraGO.activeSelf)
		{
			ChestCameraGO.SetActive(true);
		}
		else{
			// When the chest panel is already showing, this asks the ChestManager on the panel
			// root to show its open panel, so that component must sit on the prefab root.
			ChestCameraGO.GetComponent<ChestManager> ().showOpenPanel ();
		}
	}

	public void closeChestCamera()
	{
		if (ChestCameraGO != null)
		{
			Destroy(ChestCameraGO);
		}
	}

	/// <summary>
	/// Within this class, only destoryAll destroys this panel.
	/// </summary>
	public void showBlackMarketCamera()
	{
		if (BlackMarketCameraGO == null)
		{
			BlackMarketCameraGO =addUI(BlackMarketCameraPrefabs);
		}
		else if(!BlackMarketCameraGO.activeSelf)
		{
			BlackMarketCameraGO.SetActive(true);
		}
	}
}
