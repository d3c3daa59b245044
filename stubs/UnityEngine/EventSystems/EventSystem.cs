// Stand-in for the engine's EventSystem (UnityEngine.EventSystems): the current selection, with OnDeselect/OnSelect sent to
// the handlers, and the UI raycast under a screen point. A test or the Player drives it; it reads no device itself.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        GameObject selected;
        bool selecting;

        // The first enabled event system, or null when there is none.
        public static EventSystem current
        {
            get { return enabledSystems.Count > 0 ? enabledSystems[0] : null; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        internal bool alreadySelecting
        {
            get { return selecting; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!enabledSystems.Contains(this))
                enabledSystems.Add(this);
        }

        protected override void OnDisable()
        {
            enabledSystems.Remove(this);
            base.OnDisable();
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        // Tells the old selection's IDeselectHandlers, then the new one's ISelectHandlers. A call made from inside
        // one of those handlers is refused, as the engine does.
        internal void SetSelectedGameObject(GameObject newSelection, BaseEventData eventData)
        {
            if (selecting)
            {
                Debug.LogError("Attempting to select " + (newSelection != null ? newSelection.name : "null") + " while already selecting an object.");
                return;
            }
            selecting = true;
            try
            {
                if (newSelection == selected)
                    return;
                foreach (IDeselectHandler handler in Handlers<IDeselectHandler>(selected))
                    handler.OnDeselect(eventData);
                selected = newSelection;
                foreach (ISelectHandler handler in Handlers<ISelectHandler>(selected))
                    handler.OnSelect(eventData);
            }
            finally
            {
                selecting = false;
            }
        }

        // The components of an active object that take the event: a Behaviour only when it is enabled.
        static List<T> Handlers<T>(GameObject target) where T : class
        {
            List<T> found = new List<T>();
            if (target == null || !target.activeInHierarchy)
                return found;
            foreach (T handler in target.GetComponents<T>())
                if (!(handler is Behaviour b) || b.isActiveAndEnabled)
                    found.Add(handler);
            return found;
        }

        // Every raycast target of the active GraphicRaycasters under eventData.position, topmost first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (GraphicRaycaster raycaster in GraphicRaycaster.Active())
                if (raycaster.IsActive())
                    raycaster.Raycast(eventData, raycastResults);
            raycastResults.Sort(CompareResults);
        }

        static int CompareResults(RaycastResult a, RaycastResult b)
        {
            if (a.sortingOrder != b.sortingOrder)
                return b.sortingOrder.CompareTo(a.sortingOrder);
            if (a.depth != b.depth)
                return b.depth.CompareTo(a.depth);
            return a.index.CompareTo(b.index);
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }

        internal int depth;
        internal int sortingOrder;
        internal int index;
    }
}
