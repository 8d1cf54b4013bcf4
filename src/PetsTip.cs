/*
 * Holds references to the pet tutorial's buttons and hands. Its handlers are empty and OnEnable
 * subscribes nothing; OnDisable removes the handlers, which does nothing when they were never
 * added.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetsTip : MonoBehaviour 
{


    public Button closeButton;

    public Button randomPetButton;     //获得宠物按钮
    public Button upgradeButton;         //升级按按钮

    public GameObject battleButton;    //出站按钮
    public GameObject tip1;
    public GameObject tipHand2;

    void OnEnable()
    {
    }

    void Handle_petToBattle()
    {
    }

    void Handle_showEgg(bool isOpen)
    {
    }
    private void OnDisable()
    {
        PetsManager._showEgg -= Handle_showEgg;
        PetsManager._petToBattle -= Handle_petToBattle;
    }
}
