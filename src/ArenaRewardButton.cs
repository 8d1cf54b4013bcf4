/*
 * Lets the player spend arena points on a reward of the configured type and plays a purchase
 * effect at the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaRewardButton : MonoBehaviour {

	public enum type{
		Coins,
		SkillStones,
		Gear
	}

	public type _type;

	public int arenaPoints;

	public int rewardCount;

	public GameObject rewardGear;
	public Text rewardCountText;
	public Text arenaPointsText;

    ParticleSystem arenaPurchaseEffect;

	// Use this for initialization
	void OnEnable () {
        // The count text is optional, but the points text is used without a null check.
        if (rewardCountText)
        {
            rewardCountText.text = "x" + rewardCount.ToString();
        }
        arenaPointsText.text = arenaPoints.ToString();

        // Looked up by name on every enable. If no object has that name, Find returns null and the
        // GetComponent call throws.
        arenaPurchaseEffect = GameObject.Find("ArenaPurchaseEffect").GetComponent<ParticleSystem>();
	}

	
	public void ButtonClick(){
		// Points are spent for every type; Gear grants nothing here. Skill stones are diamonds.
		if(PlayerData.GetArenaPoints() >= arenaPoints){
			switch(_type){
			case type.Coins:
				PlayerData.SaveCoins(rewardCount,0);
				break;
			case type.SkillStones:
				PlayerData.SaveDiamonds(rewardCount,0);
				break;
			case type.Gear:
                break;
            }

			PlayerData.SetArenaPoints(0,arenaPoints);
            // Moves the shared effect to this button's x and y while keeping its own z.
            arenaPurchaseEffect.transform.position = new Vector3(transform.position.x, transform.position.y, arenaPurchaseEffect.transform.position.z);
            arenaPurchaseEffect.Play();
            AudioManager.OnAudioPlay("Purchase", 1f, 2f, false, 0f);
        }else{
			SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughArenaPoints);
		}
	}
}
