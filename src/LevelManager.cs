/*
 * Toggles the level map: while enabled, it hides the levels object whenever the player selector
 * opens and shows it again when the selector closes, and it hides the back button during the
 * tutorial.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public GameObject levels;

	public GameObject backButton;
	// Use this for initialization
	void Start () {

		// Resets the map root to the world origin once, at start.
		transform.position = Vector3.zero;
	
	}

    void OnEnable()
    {
        MenuManager._playerSelector += Handle_playerSelector;

		if(DataRead.getInstance().getOtherDataManager().isTutorial())
		{
			backButton.SetActive(false);
		}
		else
		{
			backButton.SetActive(true);
		}
    }
    void Handle_playerSelector(bool isOpen)
    {
        levels.SetActive(!isOpen);
    }
    void OnDisable()
    {
        MenuManager._playerSelector -= Handle_playerSelector;
    }
}
