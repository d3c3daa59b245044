// Stand-in for the engine's EventTrigger (UnityEngine.EventSystems): only its TriggerEvent, the event type that passes on the event data.
using System;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }
    }
}
