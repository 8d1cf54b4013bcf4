/*
 * Builds each floor's enemies for the current level. Awake loads the level's pass data through
 * Manager.levelId and reports the number of floors to Manager. Start collects this object's child
 * transforms as spawn slots, gives the same list to EnemyManager.enemyPos and spawns floor 0.
 * Later floors are spawned when Manager.Level raises moveNextFloor, and _destroyDeadEnemy clears
 * whatever sits under the slots. SpawnEnemys depends on _passData from Awake and rect from Start,
 * so neither event handler can do its work before both have run.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemyCreartor : MonoBehaviour {
	private List<Transform> rect;
	private PassData _passData;
	private Transform enemyManager;
    void Awake()
    {
        int levelId = Manager.levelId;
        _passData = DataRead.getInstance().getPassDataManager().getPassDataByLevelID(levelId);
        enemyManager = GameObject.Find("EnemyManager").transform;
        Manager.Init();
        Manager.SetTotalFloor(_passData.floorEnemys.Count);
    }
	void Start () {
		rect = GetRects ();
		enemyManager.GetComponent<EnemyManager> ().enemyPos = rect;
		SpawnEnemys (0);
	}
	void OnEnable(){
		Manager.Level.moveNextFloor += HandlemoveNextFloor;
        Manager.Level._destroyDeadEnemy += Handle_destroyDeadEnemy;
	}
    void Handle_destroyDeadEnemy()
    {
        DestroyDeadEnemys();
    }
	void HandlemoveNextFloor(int id){
		SpawnEnemys (id);
	}
	void OnDisable(){
		Manager.Level.moveNextFloor -= HandlemoveNextFloor;
        Manager.Level._destroyDeadEnemy -= Handle_destroyDeadEnemy;
	}
    private void SpawnEnemys(int floor)
    {
        // In Infinity levels the floor passed in is ignored, and the player's stored battle step
        // is used as the floor index instead.
        if (Manager.levelInfo.levelType == LevelInfos.LevelType.Infinity)
        {
            floor = PlayerData.getCurInfinityBattleStep();
        }
        // Any object named "EnemyRoot" is removed before the new floor is built.
        GameObject enemyRoot = GameObject.Find("EnemyRoot");
        if (enemyRoot)
        {
            Destroy(enemyRoot.gameObject);
        }
        // Each floor is read as exactly six enemy ids, one per slot, so rect and the floor's
        // enemys list both need at least six entries.
        for (int i = 0; i < 6; i++)
        {
            int enemyId = _passData.floorEnemys[floor].enemys[i];
            MonsterData monster = DataRead.getInstance().getMonsterDataManager().getMonsterDataById(enemyId);
            // An id with no monster data leaves its slot empty, and the rest of the floor still
            // spawns.
            if (monster != null)
            {
                GameObject instantiatedEnemy = Instantiate(monster.getMonsterCube(), rect[i].position, Quaternion.identity);
                instantiatedEnemy.GetComponent<SpriteRenderer>().enabled = false;
                instantiatedEnemy.transform.SetParent(rect[i].transform);
                enemyManager.GetComponent<EnemyManager>().enemys.Add(instantiatedEnemy.gameObject);
                // The slot's AttackTrigger is bound to the Enemys component of the new instance,
                // so hits on that slot reach this enemy.
                rect[i].gameObject.GetComponent<AttackTrigger>().setEnemy(instantiatedEnemy.GetComponent<Enemys>());
            }
            
        }
        // This runs once all six slots have been processed, including on a floor where nothing
        // spawned.
        Manager.Level.OnSpawnEnemyComplate();
    }
    private void DestroyDeadEnemys()
    {
        for (int i = 0; i < rect.Count; i++)
        {
            if (rect[i].childCount > 0)
            {
                // Destroy only takes effect at the end of the frame, so childCount does not shrink
                // while the loop runs, and every child is visited.
                for (int k = 0; k < rect[i].childCount; k++)
                {
                    Destroy(rect[i].GetChild(k).gameObject);
                }
            }
        }
    }
	List<Transform> GetRects(){
		List<Transform> rect = new List<Transform>();
		// GetComponentsInChildren includes the object itself, which is skipped here, and returns
		// the rest in hierarchy order, so slot i lines up with enemy id i of a floor.
		Transform [] rects = transform.GetComponentsInChildren<Transform> ();
		foreach (Transform item in rects) {
			if (item != transform) {
				rect.Add(item);
			}
		}
		return rect;
	}
}
