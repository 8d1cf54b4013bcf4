using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Backpack drop area: tracks whether the pointer is over it, so an item dragged off a hero and
/// released there goes back into the backpack.
/// </summary>
public class EnterExitWork : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	bool entered;

	public void OnPointerEnter(PointerEventData eventData){
		entered = true;
	}

	public void OnPointerExit(PointerEventData eventData){
		entered = false;
	}

	public bool isEnter(){
		return entered;
	}
}
