/*
 * Remembers where the map was scrolled. Awake restores the saved x position, and each battle start
 * saves the current position, but only after level 5. Until then, Update pins the map to its
 * restored start position every frame.
 */
using UnityEngine;

public class MapPositionSwitch : MonoBehaviour {

	/// <summary>
	/// Shared with other scripts, and updated every time a battle starts.
	/// </summary>
	public static Vector3 targetPos;

	private Vector3 startPos;

	void Awake()
	{
		startPos = transform.localPosition;
		// The current x is the fallback when no position has been saved.
		float x = TactilePlayerData.GetFloat("MoveToPosX", startPos.x);
		startPos.x = x;
		transform.localPosition = startPos;
    }

    void OnEnable()
    {
        MenuManager._toBattleButton += Handle_toBattleButton;
    }

    void Handle_toBattleButton()
    {
		targetPos = transform.localPosition;
        // The position is saved only past level 5, matching the pinning in Update.
        if (Manager.TargetLevel > 5)
        {
            TactilePlayerData.SetFloat("MoveToPosX", transform.localPosition.x);
        }
    }

    void OnDisable()
    {
        MenuManager._toBattleButton -= Handle_toBattleButton;
    }

	void Update () 
	{
		if (Manager.TargetLevel <= 5)
		{
			transform.localPosition =startPos;
		}
	}
}
