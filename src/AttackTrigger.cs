/*
 * Links an enemy to its clickable 2D collider. setEnemy records the pairing in both directions and
 * switches the collider on, and disableCollider2d switches it off.
 */
using UnityEngine;

public class AttackTrigger : MonoBehaviour {

    public Enemys enemy;
    public Collider2D collider2d;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void setEnemy(Enemys enemy)
    {
        this.enemy = enemy;
        this.enemy.attackTrigger = this;
        this.collider2d.enabled = true;
    }


    public void disableCollider2d()
    {
        this.collider2d.enabled = false;
    }
    void OnMouseDown()
    {
    }
    void OnMouseUp()
    {
    }

}
