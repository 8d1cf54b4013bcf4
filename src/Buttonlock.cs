/*
 * Sets up a locked-looking or hidden UI element once at start. If the tutorial is not cancelled,
 * it compares a progress value against targetID; _type chooses whether that value is the target
 * level or the team level. Below targetID, the listed objects are hidden and the texts, images and
 * button are greyed, with the button also disabled. At or above targetID, or whenever the tutorial
 * is cancelled, the whole object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLock : MonoBehaviour 
{
    public enum type
    {
        targetLevel,
        teamLevel,
    }
    public type _type;
    public int targetID;
    public GameObject[] objects;
    public Button button;
    public Text[] texts;
    public Image[] images;

	void Start () 
	{
        if (!SlashTools.cancelTutorial)
        {
            int target = 0;
            switch (_type)
            {
                case type.targetLevel:
                    target = Manager.TargetLevel;
                    break;
                case type.teamLevel:
                    target = TeamLevelManager.teamLevel;
                    break;
            }
            // Example: with targetID 5 and team level 3 the greyed state is kept; with team level
            // 5 or more the object disappears.
            if (target < targetID)
            {
                foreach (GameObject go in objects)
                {
                    go.SetActive(false);
                }
                foreach (Text t in texts)
                {
                    t.color = Color.gray;
                }
                foreach (Image i in images)
                {
                    i.color = Color.gray;
                }
                // The button is optional, but when set it must carry an Image component for the
                // grey tint.
                if (button)
                {
                    button.enabled = false;
                    button.GetComponent<Image>().color = Color.gray;
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
	}
}
