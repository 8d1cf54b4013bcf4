using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Pet delete group.
/// </summary>
public class PetDeleteGroup : MonoBehaviour {

	public Image backGround;
	public GameObject group;
	//左边slot是0，右边slot是1，专门用作指示宠物状态
	private PetSlotType slotType;
	/// <summary>
	/// The pets.
	/// 宠物物体
	/// </summary>
	private GameObject pets;
	// Use this for initialization
	void Awake () {
		// Find only sees active objects, so Pets must be active here.
		pets=GameObject.Find("Pets");
	}
	void OnEnable(){
		PetsManager._petDelete+=new PetsManager.PetDeleteHandler(Handle_petDelete);
	}
	void Handle_petDelete (PetSlotType _type, bool isDelete)
	{
		// Only isDelete false opens the dialog; true is ignored.
		if(!isDelete)
		{
			slotType=_type;
			group.SetActive(true);
			//黑色背景
			StartCoroutine(SlashTools.BackGroundSwitch(backGround,0.75f));
			//临时关闭宠物层，防止碰撞冲突
			pets.SetActive(false);
		}
	}
	void OnDisable()
	{
		// A new delegate for the same method removes the one added in OnEnable.
		PetsManager._petDelete-=new PetsManager.PetDeleteHandler(Handle_petDelete);
	}
	/// <summary>
	/// Closes the button.
	/// 取消按钮
	/// </summary>
	public void CloseButton()
	{
		group.SetActive(false);
		StartCoroutine(SlashTools.BackGroundSwitch(backGround,0));
		AudioManager.OnAudioPlay("Button01",1,1,false,0);
		//恢复宠物层
		pets.SetActive(true);
	}
	/// <summary>
	/// Oks the button.
	/// </summary>
	public void OkButton()
	{
		// The slot refunds and removes its model; the pet's data goes with it.
		PetsManager.OnPetDelete(slotType,true);
		PetManager pm=DataRead.getInstance().getPetManager();
		pm.dropUserPetData(pm.getAllRecuritPet()[(int)slotType-1].petId);
		CloseButton();
		PetsManager.OnRefreshData();
	}
}
