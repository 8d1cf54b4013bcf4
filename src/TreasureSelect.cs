/*
 * Picker for who goes on a treasure hunt. setSelect opens it in one of two modes: slots 0 and 1
 * list idle recruited pets (at most three), and any other index lists unlocked heroes that are not
 * deployed. Each shown head Image is renamed to its pet id or character name, and okClick passes
 * that name with the slot index back to TreasureWorld. The first listed head is preselected, so a
 * confirm with any candidates always carries a choice.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class TreasureSelect : MonoBehaviour {
	public Image[] heads;
	public Text desTxt;
	public Text noTxt;
	public TreasureWorld treasureWorld;
	/// <summary>
	/// The slot index passed to setSelect and returned unchanged to selectOk.
	/// </summary>
	private int _index;
	/// <summary>
	/// Cleared on every setSelect, so an earlier choice never carries over.
	/// </summary>
	private Image _selectImage;//必须有选中的英雄才能点击确定送出寻宝

	void Awake () {
	
	}
	/// <summary>
	///index 意味着显示可以上阵1英雄还是2英雄，还是玩家
	/// </summary>
	public void setSelect(int index){
		gameObject.SetActive(true);
		_index = index;
		_selectImage = null;
		// Indices 0 and 1 are pet slots; any other value opens the hero list.
		if(index == 0 || index ==1){
			petInit();
		}else{
			playerInit();
		}
	}
	private void petInit(){
		allNoActive ();//全部关闭
		desTxt.text ="选择一名空闲的宠物前往寻宝";
		int indexOK = 0;
		List<UserPetData> list = DataRead.getInstance().getPetManager().getAllRecuritPet ();
		Image last = null;
		// Stops at three shown pets, so heads needs at least three entries.
		for(int i=0;i< list.Count && indexOK < 3;i++){
			UserPetData user = list[i];
			if(!user.isRecruit)continue;//必须是招募的
			// Pets already sent out in either treasure slot, or in battle, are left out.
			if((user.petId).ToString ()== DataRead.getInstance().getOtherDataManager().treasureData.petSelect)continue;//寻宝中1不能重复
			if((user.petId).ToString ()== DataRead.getInstance().getOtherDataManager().treasureData.petSelect2)continue;//寻宝中2不能重复
			if(user.isBattle)continue;//上阵中不能重复
			//图片内容初始化
			PetData pet = DataRead.getInstance().getPetManager().getPetData(user.petId);
			Image img = heads[indexOK];
			SlashTools.SetSprite(img,pet.head);
			// The name is how the chosen pet id reaches okClick.
			img.name = pet.petId.ToString();
			img.gameObject.SetActive(true);
			//选中
			if(_index == 0){
				if(DataRead.getInstance().getOtherDataManager().treasureData.petSelect == pet.petId.ToString() || indexOK ==0){
					last = img;
				}
			}else{
				if(DataRead.getInstance().getOtherDataManager().treasureData.petSelect2 == pet.petId.ToString() || indexOK ==0){
					last = img;
				}
			}
			indexOK++;
		}
		// last is set whenever at least one head was shown, and selecting it highlights that head.
		if(last != null){
			noTxt.text = string.Empty;//清楚提示
			click (last);//触发点击第一个
		}else{
			noTxt.text ="当前没有空闲的宠物";
		}
	}
	private void playerInit(){
		allNoActive ();//全部关闭
		desTxt.text ="选择一名空闲的英雄前往寻宝";
		int indexOK = 0;
		// The four playable characters are checked in this fixed order.
		List<string> list = new List<string> ();
		list.Add (Characters.Warrior.ToString());
		list.Add (Characters.Archer.ToString());
		list.Add (Characters.Mage.ToString());
		list.Add (Characters.Assassin.ToString());
		Image last = null;
		for(int i=0;i< list.Count;i++){
			string user = list[i];
			if(PlayerCreatorManager.isActivate(user))continue;//当前上阵中的英雄不允许选择
			if(user == DataRead.getInstance().getOtherDataManager().treasureData.playerSelect)continue;//寻宝中不能重复
			// An object is taken from ObjectBuffer for each candidate just to read whether the
			// hero is unlocked.
			Players p =  ObjectBuffer.InstantiateObject(user,false).GetComponent<Players>();
			if(!p.player.IsUnlock()){
				continue;//英雄未解锁
			}
			//图片内容初始化
			Image img = heads[indexOK];
			SlashTools.SetSprite(img,user+"_head");
			img.gameObject.SetActive(true);
			// The character name is the value passed to selectOk for a hero.
			img.name = user;
			//选中
			if(indexOK ==0){
				last = img;
			}
			indexOK++;
		}
		if(last != null){
			noTxt.text = string.Empty;//清楚提示
			click (last);//触发点击第一个
		}else{
			noTxt.text ="当前没有空闲的英雄";
		}
	}
	private void allNoActive(){
		for(int i=0;i<heads.Length;i++){
			heads[i].gameObject.SetActive(false);
		}
	}
	void OnEnable(){

	}
	/// <summary>
	/// Each head needs a child named "selected", which serves as the highlight.
	/// </summary>
	public void click(Image go){
		for(int i=0;i<heads.Length;i++){
			if(heads[i] == go){
				_selectImage = go;
				heads[i].gameObject.transform.FindChild("selected").gameObject.SetActive(true);
			}else{
				// Unselected heads also have their scale reset to one.
				heads[i].gameObject.transform.localScale = Vector3.one;
				heads[i].gameObject.transform.FindChild("selected").gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// The panel always closes; selectOk is called only when a head is selected.
	/// </summary>
	public void okClick(){
		gameObject.SetActive(false);
		if(_selectImage != null){
			//带参数出去
			treasureWorld.selectOk(_index,_selectImage.name);
		}
	}
	public void canelClick(){
		gameObject.SetActive(false);
	}
	void OnDisable(){
	
	}
}
