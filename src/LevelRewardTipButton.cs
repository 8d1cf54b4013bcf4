/*
 * Shows an equipment tooltip while a level reward slot is held. The slot's GameObject name serves
 * as the equipment model to look up, and slots named "slot" are treated as empty and ignored.
 */
using UnityEngine;

public class LevelRewardTipButton : MonoBehaviour
{

    public EquipDisplayer displayer;
    // Use this for initialization
    void Awake()
    {

    }

    public void Down()
    {
        if (gameObject.name != "slot")
        {

            displayer.gameObject.SetActive(true);
            Vector3 cameraPos = GetComponentInParent<Camera>().transform.position;
            Vector3 ButtonPos = transform.position;
            float posXOffset = 7f;
            // Integer division of the screen size: for example, 1024×768 gives 256 on both sides,
            // so 4:3 screens use the narrower 4.5 offset.
            if (Screen.width / 4 == Screen.height / 3)
            {
                posXOffset = 4.5f;
            }
            float posYOffset = 2;
            // The offsets are flipped so the tooltip always opens toward the camera's centre and
            // not off the edge.
            if (ButtonPos.x > cameraPos.x)
            {
                posXOffset = -posXOffset;
            }
            if (ButtonPos.y > cameraPos.y)
            {
                posYOffset = -posYOffset;
            }
            displayer.transform.position = new Vector3(ButtonPos.x + posXOffset, ButtonPos.y + posYOffset, ButtonPos.z);
            // The lookup by model must find an entry for this slot's name; LevelInfosManager sets
            // that name.
            Equips e = DataRead.getInstance().getEquipDataManager().getEquipDataByModel(gameObject.name).getEquips();
            displayer.Display(e);
            HelpManager.OnDisableTip(MouseType.mouseDown);
        }
    }

    public void Up()
    {
        if (gameObject.name != "slot")
        {
            displayer.gameObject.SetActive(false);
            HelpManager.OnDisableTip(MouseType.mouseUp);
        }
    }
}
