/*
 * Treats the image's sprite name as an equipment model key. When equipment data matches, it can
 * add a pooled weapon effect on enable and shows an item tip while pressed, closing the tip on
 * release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IImage : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public Image image;
    private GameObject itemInfoTips;
    public bool isShowEffect = false;


    void OnEnable()
    {
        // Both image and its sprite must be set, because the lookup uses sprite.name.
        EquipData equipData = DataRead.getInstance().getEquipDataManager().getEquipDataByModel(image.sprite.name);
        if (equipData != null && isShowEffect)
        {
            GameObject effect = ObjectBuffer.InstantiateObject("WeaponIconEffect", true);
            effect.transform.parent = transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
        }


    }


    public void OnPointerDown(PointerEventData eventData)
    {
        EquipData equipData = DataRead.getInstance().getEquipDataManager().getEquipDataByModel(image.sprite.name);
        if (equipData != null)
        {
            // Places the tip from this object's position and the position of the Camera above it;
            // during the tutorial it also dismisses the help tip.
            SmallTipsManager.OnShowItemInfoTips(transform.position, equipData.getEquips(), GetComponentInParent<Camera>().transform.position);
            if (DataRead.getInstance().getOtherDataManager().isTutorial())
            {
                HelpManager.OnDisableTip(MouseType.mouseUp);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        // Closes the tip on every release, even when the press opened none.
        SmallTipsManager.OnCloseItemInfoTips(MouseType.mouseDown);
    }
}
