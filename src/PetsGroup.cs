using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pet panel container; closing it broadcasts that the panel closed, which destroys spawned pets.
/// </summary>
public class PetsGroup : MonoBehaviour
{
    public GameObject getPet;
    public Image backGround;
    public Image shopBackGround;
    private GameObject pets;

    public GameObject freeGet;
    public GameObject paidGet;
    public GameObject group;

    void Awake(){
    }
    void OnEnable()
    {
    }
    void Handle_store(bool isOpen, bool isShowKey, System.Action callback)
    {
    }
    void Handle_showNotEnough(ResourceType _type, bool isOpen)
    {
    }

    void Handle_openPetGroup(bool isOpen)
    {
    }
    void Handle_showEgg(bool isOpen)
    {
    }
    /// <summary>
    /// Unsubscribing a handler that was never added leaves the event unchanged.
    /// </summary>
    private void OnDisable()
    {
        PetsManager._showEgg -= Handle_showEgg;
        PetsManager._openPetGroup -= Handle_openPetGroup;
        SmallTipsManager._showNotEnough -= Handle_showNotEnough;
        MenuManager._store -= Handle_store;
    }


    public void GetPetButton()
    {
    }

    public void CloseButton()
    {
        PetsManager.OnOpenPetGroup(false);
        AudioManager.OnAudioPlay("Button01", 1f, 1f, false, 0f);
    }
}
