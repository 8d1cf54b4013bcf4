using UnityEngine;

public class BattleContext :MonoBehaviour {

	/// <summary>
	/// Only one enemy is marked as the attack target at a time.
	/// </summary>
	private Enemys targetEnemy;
	private static BattleContext instance = new BattleContext();
	public static BattleContext Instance(){
		return instance;
	}
	
	/// <summary>
	/// Marks the new target before clearing the old one. Reselecting the same enemy marks it, then
	/// clears it.
	/// </summary>
	public void selectAttackEnemy(Enemys target){
		if(target){
			target.TargetRedSwitch(true,false);
		}
		if(targetEnemy!=null){
			targetEnemy.clearTarget();
		}
		this.targetEnemy = target;
	}
	
	/// <summary>
	/// Opens the battle HUD and the small tip screen when the battle starts.
	/// </summary>
	void Start () {
		UIController.Instance.showBattleUICamare ();
		UIController.Instance.showSmallTipCamera ();
	}
}
