/*
 * Keeps a per-camera table of named UI targets and moves tutorial pointer objects onto them. A
 * manager is found through getTipTargetManager by its tagName or object name; getGameObjByTag
 * looks a target up, and the objToTargetPostion overloads copy its position into another camera's
 * space by camera offset. All managers share one static guide background, an Image whose material
 * mask offset and cutoff are set for some target names and which is scaled to zero to hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TipTargetManager : MonoBehaviour
{
    private Camera targetCamera;

    public string tagName;

	public TipTarget[] targets;
    private Dictionary<string, GameObject> targetDic;
    /// <summary>
    /// Shared by every manager and looked up lazily by the GuideBackGround tag; local scale zero
    /// hides it, scale one shows it.
    /// </summary>
    private static GameObject guideBackGround;
	// Use this for initialization
	void Start () 
    {
        targetCamera = gameObject.GetComponentInParent<Camera>();
        targetDic = new Dictionary<string, GameObject>();
        if (tagName == null || tagName.Length == 0)
        {
            tagName = gameObject.name;
        }
		foreach(TipTarget target in targets)
        {
            // A repeated target tagName overwrites the earlier entry.
            targetDic[target.tagName] = target.target;
        }
        // Hides the background when these cameras start, and for UICamera only once TargetLevel is
        // at least 6; at least one active object tagged GuideBackGround must exist, since index 0
        // is read.
        if (tagName == "BattleUiCamera" || tagName =="PlayerInfoCamera" || (tagName == "UICamera" && Manager.TargetLevel >= 6))
        {
            guideBackGround = GameObject.FindGameObjectsWithTag("GuideBackGround")[0];
            guideBackGround.transform.localScale = Vector3.zero;
        }
	}

    /// <summary>
    /// Keeps the point's offset from this camera and reapplies it to the other camera, ignoring
    /// rotation and projection: a point (1,2,0) under a camera at (0,0,-10), moved to a camera at
    /// (100,0,-10), becomes (101,2,0).
    /// </summary>
    public Vector3 thisCameraToOtherCameraPosition(Vector3 thisPos,Camera otherCamera)
    {
        Vector3 startCam = targetCamera.transform.position;
        Vector3 endCam = otherCamera.transform.position;
        return endCam + thisPos - startCam;
    } 

    public Vector3 objToOtherCameraPosition(string targetTagName,Camera otherCamera)
    {
        GameObject target = getGameObjByTag(targetTagName);
        return thisCameraToOtherCameraPosition(target.transform.position, otherCamera);

    }

    /// <summary>
    /// "playerInfo" and "toMap" show the background mask here; the level targets show it inside
    /// getGameObjByTag.
    /// </summary>
    public void objToTargetPostion(GameObject obj,string targetTagName)
    {
        if (targetTagName == "playerInfo")
        {
            changeGuideBackGround(new Vector2(-0.25f, 0.3f), 0.404f);
        }
        if (targetTagName == "toMap")
        {
            changeGuideBackGround(new Vector2(-0.35f, 0.3f), 0.404f);
        }

        Camera objCamera = obj.GetComponentInParent<Camera>();
        GameObject target = getGameObjByTag(targetTagName);

        obj.transform.position = thisCameraToOtherCameraPosition(target.transform.position, objCamera);

    }
    
    private static void changeGuideBackGround(Vector2 vec2,float cutOff)
    {
        if (guideBackGround == null)
        {
            guideBackGround = GameObject.FindGameObjectsWithTag("GuideBackGround")[0];
        }
        Vector2 mask = new Vector2(vec2.x, vec2.y);
        // Aspect test by integer division: 1280x800 gives 800/80 = 10 and 1024x768 gives 768/64 =
        // 12; those screens subtract 0.04 or 0.1 from a positive mask x and add it to any other x.
        if (Screen.height / (Screen.width / 16) == 10)
        {
            if (vec2.x > 0)
            {
                mask = new Vector2(vec2.x - 0.04f, vec2.y);
            }
            else
            {
                mask = new Vector2(vec2.x + 0.04f, vec2.y);
            }
        }
        if (Screen.height / (Screen.width / 16) == 12)
        {
            if (vec2.x > 0)
            {
                mask = new Vector2(vec2.x - 0.1f, vec2.y);
            }
            else
            {
                mask = new Vector2(vec2.x + 0.1f, vec2.y);
            }
        }
        guideBackGround.GetComponent<Image>().material.SetTextureOffset("_Mask", mask);
        guideBackGround.GetComponent<Image>().material.SetFloat("_Cutoff", cutOff);
        guideBackGround.transform.localScale = Vector3.one;
        

    }

    private static void closeGuideBackGround()
    {
        if (guideBackGround == null)
        {
            guideBackGround = GameObject.FindGameObjectsWithTag("GuideBackGround")[0];
        }
        guideBackGround.transform.localScale = Vector3.zero;
    }

    public static void objToTargetPostion(GameObject obj,string targetManagerTag, string targetTagName)
    {
        TipTargetManager thisTargetManager = getTipTargetManager(targetManagerTag);
        thisTargetManager.objToTargetPostion(obj, targetTagName);
    }

	/// <summary>
	/// Returns null for an unregistered name; for level1 to level5 the lookup also places and shows
	/// the background mask.
	/// </summary>
	public GameObject getGameObjByTag(string tagName)
	{
		if(targetDic.ContainsKey(tagName))
		{
            switch (tagName)
            {
                case "level1":
                    changeGuideBackGround(new Vector2(0.19f, 0.24f), 0.404f); break;
                case "level2":
                    changeGuideBackGround(new Vector2(0.22f, 0.1f), 0.404f); break;
                case "level3":
                    changeGuideBackGround(new Vector2(0.14f, 0.19f), 0.404f); break;
                case "level4":
                    changeGuideBackGround(new Vector2(0.08f, 0.2f), 0.404f); break;
                case "level5":
                    changeGuideBackGround(new Vector2(0.09f, 0.05f), 0.404f); break;
            }
			return targetDic[tagName];
		}
		return null;
	}

    public void SetTargetActive(string tagName,bool value)
    {
        GameObject target = getGameObjByTag(tagName);
        if (target != null)
        {
            target.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the first match by tagName or object name, or null; FindObjectsOfType only sees
    /// active managers, so one under an inactive camera is not found.
    /// </summary>
    public static TipTargetManager getTipTargetManager(string tagName)
    {
        TipTargetManager[] managers = FindObjectsOfType<TipTargetManager>();
        foreach(TipTargetManager manager in managers)
        {
            if(manager.tagName == tagName || manager.gameObject.name == tagName)
            {
                return manager;
            }
        }
        return null;
    }
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Any manager other than UICamera hides the Hand2 image whenever it is enabled.
    /// </summary>
    void OnEnable()
    {
        if (tagName != "UICamera")
        {
            GameObject hand2 = GameObject.FindGameObjectWithTag("Hand2");
            if (hand2 != null)
            {
                hand2.GetComponent<Image>().enabled = false;
            }
        }
    }
}
