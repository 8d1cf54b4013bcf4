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
        EquipData equips = DataRead.getInstance().getEquipDataManager().getEquipDataByModel(image.sprite.name);
        if (equips != null && isShowEffect)
        {
            GameObject effect = ObjectBuffer.InstantiateObject("WeaponIconEffect", true);
            effect.transform.parent = transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
        }


    }


    public void OnPointerDown(PointerEventData eventData)
    {
        EquipData equips = DataRead.getInstance().getEquipDataManager().getEquipDataByModel(image.sprite.name);
        if (equips != null)
        {
            SmallTipsManager.OnShowItemInfoTips(transform.position, equips.getEquips(), GetComponentInParent<Camera>().transform.position);
            if (DataRead.getInstance().getOtherDataManager().isTutorial())
            {
                HelpManager.OnDisableTip(MouseType.mouseUp);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        SmallTipsManager.OnCloseItemInfoTips(MouseType.mouseDown);
    }
}
