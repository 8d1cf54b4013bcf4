/*
 * Holds one monster's stats as public fields set by table key, and resolves its prefab under
 * "Enemys/" by model name; the icon is that prefab's SpriteRenderer sprite, and each clone call
 * instantiates a new copy.
 */
using UnityEngine;

public class MonsterData {
    public int id;
    public string name;
    public string model;
    public int danmageDown;
    public int danmageUp;
    public int hp;
    public float critRate;
    public float dodgeRate;
    public int sp;
    public int coinsDropTimes;
    public int isBoss;
    public int exp;

    public MonsterData() { }
    public GameObject getMonsterCube() {
        return DataRead.getInstance().getGameObj("Enemys/" + model);
    }

    public GameObject getMonsterCubeClone() {
        return GameObject.Instantiate(getMonsterCube());
    }

    public Sprite getMonsterIconSprite() {
        return getMonsterCube().GetComponent<SpriteRenderer>().sprite;
    }
}
