using UnityEngine;

/// <summary>
/// Pet panel behind the egg view.
/// </summary>
public class PetPanel : MonoBehaviour {

	/// <summary>
	/// Called when the hatch view closes: the egg view is reported closed and the slots reload, so the
	/// new pet shows.
	/// </summary>
	public void ShowAfterEgg(){
		PetsManager.OnShowEgg(false);
		PetsManager.OnRefreshData();
	}
}
