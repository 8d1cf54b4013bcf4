/*
 * Label that shows one potion type's stock as "x" plus the count. It refreshes once in Start and
 * again on each MenuManager refresh event for as long as it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionCount : MonoBehaviour
{
    Text text;
    public PotionType type;

    void Awake()
    {
        text = GetComponentInChildren<Text>();
    }

    void Start()
    {
        SwitchCount();
    }

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps disabled labels off the
        // event.
        MenuManager._refreshCount += Handle_refreshCount;
    }

    void Handle_refreshCount()
    {
        SwitchCount();
    }

    void OnDisable()
    {
        MenuManager._refreshCount -= Handle_refreshCount;
    }

    void SwitchCount()
    {
        // The "0" format prints the count with no decimals.
        text.text = "x" + PotionManager.GetPotionCount(type).ToString("0");
    }
}
