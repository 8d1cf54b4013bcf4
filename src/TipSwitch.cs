/*
 * On Awake, activates only the tip group whose object name matches the loaded scene name and
 * deactivates all the others.
 */
using UnityEngine;

public class TipSwitch : MonoBehaviour
{
    public GameObject[] TipGroups;

    void Awake()
    {
        foreach (GameObject item in TipGroups)
        {
            string sceneName = Application.loadedLevelName;

            if (item.name == sceneName)
            {
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }
    }
}
