// Plain stand-in for the Unity engine (UnityEngine.EventSystems): the pointer handler interfaces, the event
// data they receive and UIBehaviour, the base of the UI components. The host delivers a touch by calling the
// handlers of the object under it; there is no event system object.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        // Screen position of the pointer.
        public Vector2 position;

        public PointerEventData() { }
        public PointerEventData(Vector2 position) { this.position = position; }
    }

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
