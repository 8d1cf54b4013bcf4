/*
 * Controls the pet panel around the pet slots. It answers store, not-enough and egg events by
 * fading backgrounds and toggling the "Pets" model container, and closes the pet camera when the
 * panel closes. It also runs the recruit button, which hatches the first pet with enough fragments
 * through PetEgg.
 */
using UnityEngine;
using UnityEngine.UI;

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
        // GameObject.Find only sees active objects, so the container must be active when this
        // Awake runs.
        pets = GameObject.Find("Pets");
    }
    void OnEnable()
    {
        PetsManager._showEgg += Handle_showEgg;
        PetsManager._openPetGroup += Handle_openPetGroup;
        SmallTipsManager._showNotEnough += Handle_showNotEnough;
        MenuManager._store += Handle_store;
    }
    /// <summary>
    /// The pet layer is hidden while an overlay (store, not-enough dialog, egg) is up, so the pet
    /// models do not catch the overlay's clicks.
    /// </summary>
    void Handle_store(bool isOpen, bool isShowKey, System.Action callback)
    {
        StartCoroutine(SlashTools.BackGroundSwitch(shopBackGround, isOpen ? 0.75f : 0));
        pets.SetActive(!isOpen);
    }
    void Handle_showNotEnough(ResourceType _type, bool isOpen)
    {
        pets.SetActive(!isOpen);
    }

    void Handle_openPetGroup(bool isOpen)
    {
        if (!isOpen)
        {
            UIController.Instance.closePetCamera();
        }
    }
    void Handle_showEgg(bool isOpen)
    {
        getPet.SetActive(isOpen);
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, isOpen ? 0.75f : 0));
        pets.SetActive(!isOpen);
    }
    private void OnDisable()
    {
        PetsManager._showEgg -= Handle_showEgg;
        PetsManager._openPetGroup -= Handle_openPetGroup;
        SmallTipsManager._showNotEnough -= Handle_showNotEnough;
        MenuManager._store -= Handle_store;
    }


    /// <summary>
    /// Recruits the first pet whose fragments pay its recruit cost and hatches it from the egg;
    /// three pets fill every slot.
    /// </summary>
    public void GetPetButton()
    {
        PetManager pm = DataRead.getInstance().getPetManager();
        foreach (PetData pd in pm.getAllPetData())
        {
            UserPetData upd = pm.getUserPetData(pd.petId);
            // Pets are tried in getAllPetData order, and the fragment cost depends on the pet's
            // star count.
            if (!upd.isRecruit && upd.fragment >= pm.getPetRecruitFragmentCost(upd.star))
            {
                // The slot check only runs once an eligible pet is found.
                if (pm.getAllRecuritPet().Count >= 3)
                {
                    SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughPetSlot);
                    return;
                }
                // Order matters: the pet is recruited, the broadcast shows the egg panel, and only
                // then is the hatch started with the pet's model name.
                pm.recruitPet(pd.petId);
                PetsManager.OnShowEgg(true);
                getPet.GetComponent<PetEgg>().ShowEgg(pd.model);
                break;
            }
        }
        // Plays both after a recruit and when no pet was eligible, but not after the full-slot
        // return.
        AudioManager.OnAudioPlay("Button01", 1f, 1f, false, 0f);
    }

    public void CloseButton()
    {
        PetsManager.OnOpenPetGroup(false);
        AudioManager.OnAudioPlay("Button01", 1f, 1f, false, 0f);
    }
}
