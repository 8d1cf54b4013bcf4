/*
 * Hides its child particle effect while a level info panel is open and shows it again when that
 * panel closes, using MenuManager events that it subscribes to only while enabled.
 */
using UnityEngine;

public class LevelBossFire : MonoBehaviour {

    ParticleSystem fire;
    void Awake()
    {
        // Takes the first ParticleSystem found in the children; one must exist, or the handlers
        // fail.
        fire = GetComponentInChildren<ParticleSystem>();
    }
    void OnEnable()
    {

        MenuManager._levelInfo += Handle_levelInfo;
        MenuManager._levelInfoClose += Handle_levelInfoClose;
    }

    void Handle_levelInfoClose()
    {
        fire.gameObject.SetActive(true);
    }

    void Handle_levelInfo(LevelInfos info)
    {
        fire.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        MenuManager._levelInfo -= Handle_levelInfo;
        MenuManager._levelInfoClose -= Handle_levelInfoClose;
    }
	
}
