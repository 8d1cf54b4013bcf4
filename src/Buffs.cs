/*
 * A timed buff placed under a player. For a shield, Start sets the parent Players' shield from the
 * Warrior Skill02 data and a three-turn count. Each player turn counts down, and at zero the
 * shield is removed and the object destroyed after 2 s.
 */
using UnityEngine;

public class Buffs : MonoBehaviour {

	public BuffType type;
	public float times;
	Players player;
	public ParticleSystem shield;
	// Use this for initialization
	void Awake () {
	}
	void Start () {
		player = GetComponentInParent<Players>();
		switch(type){
		case BuffType.shield:
			shield.Play();	
			player.shield = new SkillData(Characters.Warrior,SkillType.Skill02).skill;
			times = 3;
			break;
		}
	}
	void OnEnable(){
		Manager.Level._playerTrun += Handle_playerTrun;
	}

	void Handle_playerTrun ()
	{
		times--;
		if (times<=0)
		{
			switch(type){
				case BuffType.shield:
				shield.Stop();	
				player.shield = 0;
				break;
			}
			Destroy(gameObject,2f);
		}
	}

	void OnDisable(){
		Manager.Level._playerTrun -= Handle_playerTrun;
	}
}
