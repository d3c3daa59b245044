// Stand-in for TextMeshPro's input field (TMPro): keeps its text; losing the selection ends the edit and fires onEndEdit.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] string m_Text = "";
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] SubmitEvent m_OnSubmit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
        }

        /// <summary>
        /// Nothing in this stub invokes onSubmit, whereas TextMeshPro's field raises it when Enter
        /// is pressed while editing.
        /// </summary>
        public SubmitEvent onSubmit
        {
            get { return m_OnSubmit; }
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            if (IsActive() && IsInteractable())
                m_OnEndEdit.Invoke(m_Text);
        }
    }
}
