/*
 * Forwards button events to a Unity event configured on each data entry, passing along the
 * original BaseEventData.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Sirenix.OdinInspector;

namespace ZenveVik.GameSystems.Ui
{
    public class UiButtonEventUnityEvent : UiButtonEvent<UiButtonEventDataUnityEvent>
    {
        protected override void EventTriggered(UiButtonEventDataUnityEvent data, UiButton button, UiButton.EVENT evt, BaseEventData eventData)
        {
            // Invoke event
            data.unityEvent?.Invoke(eventData);
        }
    }

    [System.Serializable]
    [HideLabel]
    public class UiButtonEventDataUnityEvent : UiButtonEventData
    {
        public EventTrigger.TriggerEvent    unityEvent;
    }
}
