/*
 * Tracks the enemies on the field and runs the enemy part of the turn order. enemys holds every
 * enemy found by the "Enemy" tag or added by EnemyCreartor. enemyActivates is the queue of enemies
 * still to act this turn. On _enemyTrun, GetEnemys refreshes both lists and OnEnemyFight lets the
 * head of the queue act. Enemys.AttackFinished removes that head and calls OnEnemyFight again, and
 * the turn passes to a pet or the player once the queue is empty. Update asks Level to show the
 * next-floor button once per spawned floor when enemys runs out, and SpawnEnemyInAction puts
 * summoned enemies into free slots or slots whose enemy is dead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EnemySetting
{
    public string name;
    public List<GameObject> enemys;
}
public class EnemyManager : MonoBehaviour
{
    public enum type
    {
        Normal, Arena
    }
    public type _type;
    private List<Transform> rect;
    public List<GameObject> enemys;
    public List<GameObject> enemyActivates;
    public bool nextSwitch;
    public List<Transform> enemyPos;
    void Awake()
    {
        // nextSwitch starts true so that Update cannot show the next-floor button before a floor
        // has spawned; the spawn-complete handler clears it, and Update sets it again right after
        // showing the button.
        nextSwitch = true;
        Time.timeScale = MySettings.BattleScale;
    }
    // Use this for initialization
    void Start()
    {
        GetEnemys();
    }
    void OnEnable()
    {
        Manager.Level._enemyTrun += Handle_enemyTrun;
        Manager.Level.moveNextFloor += OnMoveNextFloor;
        Manager.Level._spawnEnemyComplate += Handle_spawnEnemyComplate;
    }
    void Handle_spawnEnemyComplate()
    {
        nextSwitch = false;
    }
    void Handle_enemyTrun()
    {
        GetEnemys();
        // When no enemy can act, the turn goes to a battle pet if there is one, and otherwise
        // straight back to the player.
        if (enemyActivates.Count > 0)
        {
            OnEnemyFight();
        }
        else if (DataRead.getInstance().getPetManager().hasBattlePet())
        {
            PetsManager.OnPetTurn();
        }
        else
        {
            Manager.Level.OnPlayerTrun();
        }
    }
    void OnMoveNextFloor(int id)
    {
    }
    void OnDisable()
    {
        Manager.Level._enemyTrun -= Handle_enemyTrun;
        Manager.Level.moveNextFloor -= OnMoveNextFloor;
        Manager.Level._spawnEnemyComplate -= Handle_spawnEnemyComplate;
    }
    // Update is called once per frame
    void Update()
    {
        if (enemys.Count <= 0)
        {
            if (!nextSwitch)
            {
                Manager.Level.OnShowNextFloorButton();
                nextSwitch = true;
            }
        }
        else
        {
            string testStr = Manager.testString;
            string warriorTestStr = Manager.warriorTestStr;
        }
    }

    void GetEnemys()
    {
        // FindGameObjectsWithTag returns only active objects with that tag; Enemys.Dead retags
        // dead enemies "Dead", so they are not picked up again.
        GameObject[] _enemys = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var item in _enemys)
        {
            // GetEnemys runs on Start and on every enemy turn, so the Contains checks keep each
            // enemy listed only once.
            if (!enemys.Contains(item.gameObject))
            {
                enemys.Add(item.gameObject);
            }
        }
        foreach (var enemy in _enemys)
        {
            Enemys enemysScript = enemy.GetComponent<Enemys>();
            if (!enemysScript.isFrozen)
            {
                if (!enemyActivates.Contains(enemy))
                {
                    enemyActivates.Add(enemy);
                }
            }
            else
            {
                // A frozen enemy is left out of this turn's queue, and its flag is cleared after
                // the end of the frame so that the next turn's GetEnemys can queue it again.
                StartCoroutine(ResetFrozen(enemysScript));
            }
        }
    }
    public void OnEnemyFight()
    {
        if (enemyActivates.Count > 0)
        {
            // A destroyed object compares equal to null in Unity. Such a head is dropped along
            // with the first null in enemys, and the method retries; for example, with a queue
            // [destroyed, A], A acts.
            if (enemyActivates[0] == null)
            {
                Debug.LogError("enemyActivates[0]:" + enemyActivates[0]);
                enemyActivates.RemoveAt(0);
                for(int i=0;i<enemys.Count;i++)
                {
                    if(enemys[i] == null)
                    {
                        enemys.RemoveAt(i);
                        break;
                    }
                }
                OnEnemyFight();
                return;
            }
            Enemys activieEnemy = enemyActivates[0].GetComponent<Enemys>();
            // Action does not remove the enemy from the queue; the queue only moves on when the
            // enemy calls Enemys.AttackFinished.
            if (activieEnemy)
            {
                activieEnemy.Action();
            }
            else 
            {
                enemys.Remove(enemyActivates[0]);
                enemyActivates.RemoveAt(0);
                OnEnemyFight();
            }
        }
    }
    IEnumerator ResetFrozen(Enemys enemy)
    {
        yield return new WaitForEndOfFrame();
        enemy.isFrozen = false;
    }
    public void SpawnEnemyInAction(GameObject enemy,int count)
    {
        // Slots are scanned in order until count reaches 0, and a slot is used if it is empty or
        // its enemy isDead. For example, with count 2 and slots [alive, empty, dead, empty], slots
        // 1 and 2 are filled, and the dead enemy is destroyed after its replacement is created.
        for (int i = 0; i < enemyPos.Count; i++)
        {
            if (count > 0)
            {
                if (enemyPos[i].childCount == 0)
                {
                    SpawnEnemy(enemy, i);
                    count--;
                }
                else
                {
                    Enemys childEnemy = enemyPos[i].GetComponentInChildren<Enemys>();
                    if (childEnemy.isDead)
                    {
                        SpawnEnemy(enemy, i);
                        count--;
                        Destroy(childEnemy.gameObject);
                    }
                }
            }
        }
    }
    public void SpawnEnemy(GameObject enemy,int id)
    {
        // The new enemy is parented to the slot and bound to its AttackTrigger, but it is not
        // added to enemys or enemyActivates here.
        GameObject instantiatedEnemy = Instantiate(enemy, enemyPos[id].position, Quaternion.identity);
        instantiatedEnemy.transform.SetParent(enemyPos[id]);
        enemyPos[id].gameObject.GetComponent<AttackTrigger>().setEnemy(instantiatedEnemy.GetComponent<Enemys>());
    }

}
