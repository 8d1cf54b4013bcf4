using UnityEngine;

public class BattleContext :MonoBehaviour {

	/// <summary>
	/// Only one enemy is marked as the attack target at a time.
	/// </summary>
	private Enemys targetEnemy;
	private static BattleContext instance;
	public static BattleContext Instance(){
		return instance;
	}
	
	/// <summary>
	/// Marks the new target before clearing the old one. Reselecting the same enemy keeps its mark.
	/// </summary>
	public void selectAttackEnemy(Enemys target){
		if(target){
			target.TargetRedSwitch(true,false);
		}
		if(targetEnemy!=null && targetEnemy!=target){
			targetEnemy.clearTarget();
		}
		this.targetEnemy = target;
	}
	
	/// <summary>
	/// Becomes the instance and opens the battle HUD and the small tip screen when the battle starts.
	/// </summary>
	void Start () {
		instance = this;
		UIController.Instance.showBattleUICamare ();
		UIController.Instance.showSmallTipCamera ();
	}
}
