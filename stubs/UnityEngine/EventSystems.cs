// Plain stand-in for the Unity engine (UnityEngine.EventSystems): the pointer handler interfaces, the event
// data they receive and UIBehaviour, the base of the UI components. The host delivers a touch by calling the
// handlers of the object under it; there is no event system object.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    // The handlers take it but no caller reads it (the pointer's position is Input.mousePosition).
    public class PointerEventData { }

    public abstract class UIBehaviour : MonoBehaviour
    {
        // Active in the hierarchy and enabled, as in Unity.
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    // The inspector's event trigger: a prefab wires a script's press, drag and release methods
    // (e.g. PotionButton.Down/Drag/Up) to these events.
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public Events.UnityEvent pointerDown = new Events.UnityEvent();
        public Events.UnityEvent drag = new Events.UnityEvent();
        public Events.UnityEvent pointerUp = new Events.UnityEvent();

        public void OnPointerDown(PointerEventData eventData) { pointerDown.Invoke(); }
        public void OnDrag(PointerEventData eventData) { drag.Invoke(); }
        public void OnPointerUp(PointerEventData eventData) { pointerUp.Invoke(); }
    }
}
