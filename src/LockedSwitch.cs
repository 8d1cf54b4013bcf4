/*
 * Replaces the child sprite with the lockedCN image unless localization is cancelled.
 */
using UnityEngine;

public class LockedSwitch : MonoBehaviour {

    public Sprite lockedCN;

    Players thisPlayer;
    // Use this for initialization
    void Awake()
    {
        if (!SlashTools.cancelLocalization)
        {
            gameObject.GetComponentInChildren<SpriteRenderer>().sprite = lockedCN;
        }
    }
}
