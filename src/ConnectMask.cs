/*
 * Counts time from enabling and, after 5 seconds, shows the cannot-connect panel and sets
 * ArenaManager.CanNotConnect once; re-enabling resets both.
 */
using UnityEngine;

public class ConnectMask : MonoBehaviour 
{
    public GameObject canNotConnect;
    public float time;

    void OnEnable()
    {
        canNotConnect.SetActive(false);
        time = 0;
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time >= 5)
        {
            if (!canNotConnect.activeSelf)
            {
                canNotConnect.SetActive(true);
                ArenaManager.CanNotConnect = true;
            }
        }
    }

    public void CloseButton()
    {
        gameObject.SetActive(false);
    }
}
