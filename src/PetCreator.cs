using UnityEngine;

/// <summary>
/// Brings the pet the player sent to battle (PetManager.setToBattle) into the battle scene at this
/// object's place. EnemyManager and Enemys hand the turn to PetsManager.OnPetTurn whenever a battle
/// pet is saved, so the pet must be on the field to take that turn and hand it back.
/// </summary>
public class PetCreator : MonoBehaviour {

	void Awake () {
		PetData data = DataRead.getInstance().getPetManager().getToBattlePetData();
		if (data != null) {
			GameObject pet = Instantiate(Resources.Load<GameObject>("Pets/" + data.model), transform.position, Quaternion.identity);
			pet.transform.SetParent(transform);
			pet.GetComponent<Pets>().ToBattle();
		}
	}
}
