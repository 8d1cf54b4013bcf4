/*
 * Holds one mission row's UI references plus its task type and status, and lets rows sort by
 * status.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MissionInfo : MonoBehaviour, IComparable
{

    [HideInInspector]
    public TaskType type;
    [HideInInspector]
    public int status;

    public Text name;
    public Text desc;

    public Image icon;
    public GameObject receiveBtn;
    public GameObject gotoBtn;
    public GameObject hasReceiveBtn;

    public Text progress;

    public Text awardNumber1;
    public Image awardIcon1;

    public Text awardNumber2;
    public Image awardIcon2;


    /// <summary>
    /// Rows sort by ascending status. Equal statuses return 1, never 0, and obj must be a
    /// MissionInfo, or the cast yields null and the comparison throws.
    /// </summary>
    public int CompareTo(object obj)
    {
        MissionInfo other = obj as MissionInfo;
        if (this.status >= other.status)
            return 1;
        else
            return -1;
    }



}
