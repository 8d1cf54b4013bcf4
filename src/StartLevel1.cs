/*
 * In the Home scene, when the target level matches levelID, shows this Image above the matching
 * level marker and bobs it. The marker is found on LevelCamera. Opening the level info, player
 * selector, store, energy or difficulty panels hides it and stops the bob. Opening a level
 * searches for the marker again.
 */
using UnityEngine;
using UnityEngine.UI;

using Holoville.HOTween;

public class StartLevel1 : MonoBehaviour
{
    public GameObject[] buttons;

    public int levelID;
    private TipTargetManager targetManager;
    private Camera thisCamera;

    // Use this for initialization
    void Start()
    {
        if (Manager.TargetLevel == levelID && Application.loadedLevelName == "Home" && !SlashTools.cancelTutorial)     //Tutoial
        {
            Invoke("TargetSearch", 0.1f);
        }
    }

    private void TargetSearch()
    {

        targetManager = TipTargetManager.getTipTargetManager("LevelCamera");
        thisCamera = this.GetComponentInParent<Camera>();


        // The marker is looked up by tag, built from the target level. For example, TargetLevel 3
        // gives "level3". If no marker is found, the hand stays hidden.
        GameObject target = targetManager.getGameObjByTag("level" + Manager.TargetLevel.ToString());
        if (target != null)
        {
            this.GetComponent<Image>().enabled = true;
            // Converts the marker's world position as seen by LevelCamera into this object's
            // parent camera, then shifts it 5 units right and 120 units up.
            transform.position = targetManager.thisCameraToOtherCameraPosition(target.transform.position, thisCamera);
            transform.localPosition += new Vector3(5f, 120f, 0);
            // Yoyo keeps looping between the start point and a point 0.5 lower and 1 further along
            // negative z, taking 1 second each way.
            HOTween.To(transform, 1f, new TweenParms()
                .Prop("position", transform.position - new Vector3(0, .5f, 1f))
                .Loops(-1, LoopType.Yoyo));
        }
    }

    //事件响应

    void OnEnable()
    {
        MenuManager._levelInfo += Handle_levelInfo;
        MenuManager._openLevel += Handle_openLevel;
        MenuManager._playerSelector += Handle_playerSelector;
        MenuManager._storeOpen += Handle_playerSelector;
        EnergyManager._openEnergyGroup += Handle_playerSelector;
        MenuManager._difficulty += Handle_playerSelector;
    }

    public void Handle_openLevel()
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            Invoke("TargetSearch", 0.1f);
        }
    }

    void Handle_levelInfo(LevelInfos info)
    {
        // Level info above 6 deactivates the hand entirely. Otherwise the hand is only hidden, and
        // a later level opening can bring it back.
        if (info.levelID > 6 && !SlashTools.cancelTutorial)     //Tutoial
        {
            gameObject.SetActive(false);
        }
        else
        {
            this.GetComponent<Image>().enabled = false;
            HOTween.Kill(transform);
        }
    }

    public void closeHand()
    {
        this.GetComponent<Image>().enabled = false;
        HOTween.Kill(transform);
    }

    /// <summary>
    /// Shared by four events. Only an opening hides the hand; a closing does not show it again.
    /// </summary>
    void Handle_playerSelector(bool isOpen)
    {
        if (isOpen)
        {
            this.GetComponent<Image>().enabled = false;
            HOTween.Kill(transform);
        }
    }

    void OnDisable()
    {
        MenuManager._levelInfo -= Handle_levelInfo;
        MenuManager._openLevel -= Handle_openLevel;
        MenuManager._playerSelector -= Handle_playerSelector;
        MenuManager._storeOpen -= Handle_playerSelector;
        EnergyManager._openEnergyGroup -= Handle_playerSelector;
        MenuManager._difficulty -= Handle_playerSelector;
    }
}
