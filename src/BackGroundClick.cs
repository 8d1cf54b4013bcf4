/*
 * Pressing the empty background of a panel plays the "CharacterButton" sound and closes the item
 * info popup; release does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//当megastore等界面点击空白处
public class BackgroundClick : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
        AudioManager.OnAudioPlay("CharacterButton", 1, 2, false, 0);
        InvertroyManager.OnCloseItemInfo();
    }

    public void OnPointerUp(PointerEventData eventData)
    {

    }
}
