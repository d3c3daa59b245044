// Stand-in for the engine's event data classes (UnityEngine.EventSystems): BaseEventData, AxisEventData, PointerEventData.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        readonly EventSystem eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }

        // The object the event system has selected (none when the event was made without one).
        public GameObject selectedObject
        {
            get { return eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
        }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public InputButton button { get; set; }

        public Vector2 position { get; set; }

        public GameObject pointerEnter { get; set; }

        public GameObject pointerDrag { get; set; }

        public bool dragging { get; set; }
    }
}
