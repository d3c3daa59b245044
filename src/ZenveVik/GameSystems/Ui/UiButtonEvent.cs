using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenveVik.GameSystems.Ui
{
    /// <summary>
    /// Base of the components that act on events of the UiButton beside them. Each entry names an
    /// event and the data to act with when it fires; several entries may share an event.
    /// </summary>
    [RequireComponent(typeof(UiButton))]
    public abstract class UiButtonEvent<T> : MonoBehaviour where T : UiButtonEventData
    {
        [System.Serializable]
        public class Entry
        {
            public UiButton.EVENT evt;
            public T data;
        }

        [SerializeField]    private List<Entry> events = new List<Entry>();

        private UiButton refButton;

        private UiButton Button
        {
            get
            {
                if (refButton == null)
                    refButton = GetComponent<UiButton>();
                return refButton;
            }
        }

        private void OnEnable()
        {
            Button.OnEventTriggered += OnEventTriggered;
        }

        private void OnDisable()
        {
            Button.OnEventTriggered -= OnEventTriggered;
        }

        private void OnEventTriggered(UiButton button, UiButton.EVENT evt, BaseEventData eventData)
        {
            foreach (Entry entry in events)
            {
                if (entry.evt == evt)
                    EventTriggered(entry.data, button, evt, eventData);
            }
        }

        protected abstract void EventTriggered(T data, UiButton button, UiButton.EVENT evt, BaseEventData eventData);
    }
}
