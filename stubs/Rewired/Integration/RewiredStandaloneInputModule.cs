// Stand-in for the input library's UI input module (Rewired.Integration.UnityUI.RewiredStandaloneInputModule): each frame it
// reads the player's submit action and sends it to the EventSystem's selected object (ISubmitHandler), and moves the
// selection along the selectables' explicit navigation with the horizontal and vertical actions. Whether mouse input is
// allowed is kept for the pointer side, which a test or the Player drives through the EventSystem.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rewired.Integration.UnityUI
{
    public class RewiredStandaloneInputModule : UIBehaviour
    {
        [SerializeField] int rewiredPlayerId;
        [SerializeField] int horizontalActionId;
        [SerializeField] int verticalActionId = 1;
        [SerializeField] int submitActionId = -1;
        [SerializeField] int cancelActionId = -1;
        [SerializeField] bool m_allowMouseInput = true;
        [SerializeField] bool m_allowMouseInputIfTouchSupported = true;

        public int SubmitActionId
        {
            get { return submitActionId; }
            set { submitActionId = value; }
        }

        public int CancelActionId
        {
            get { return cancelActionId; }
            set { cancelActionId = value; }
        }

        public bool allowMouseInput
        {
            get { return m_allowMouseInput; }
            set { m_allowMouseInput = value; }
        }

        public bool allowMouseInputIfTouchSupported
        {
            get { return m_allowMouseInputIfTouchSupported; }
            set { m_allowMouseInputIfTouchSupported = value; }
        }

        void Update()
        {
            EventSystem eventSystem = EventSystem.current;
            if (eventSystem == null || !ReInput.isReady)
                return;
            Player player = ReInput.players.GetPlayer(rewiredPlayerId);
            if (player == null)
                return;
            GameObject selected = eventSystem.currentSelectedGameObject;
            if (selected == null)
                return;
            if (!Move(player, selected) && submitActionId >= 0 && player.GetButtonDown(submitActionId))
                Submit(eventSystem, selected);
        }

        // Moves the selection one step along the selected object's explicit navigation; tells whether it moved.
        bool Move(Player player, GameObject selected)
        {
            Selectable current = selected.GetComponent<Selectable>();
            if (current == null)
                return false;
            Navigation navigation = current.navigation;
            if (navigation.mode == Navigation.Mode.None)
                return false;
            Selectable next = null;
            if (player.GetButtonDown(horizontalActionId))
                next = navigation.selectOnRight;
            else if (player.GetNegativeButtonDown(horizontalActionId))
                next = navigation.selectOnLeft;
            else if (player.GetButtonDown(verticalActionId))
                next = navigation.selectOnUp;
            else if (player.GetNegativeButtonDown(verticalActionId))
                next = navigation.selectOnDown;
            if (next == null || !next.IsActive() || !next.IsInteractable())
                return false;
            next.Select();
            return true;
        }

        static void Submit(EventSystem eventSystem, GameObject selected)
        {
            if (!selected.activeInHierarchy)
                return;
            BaseEventData eventData = new BaseEventData(eventSystem);
            List<ISubmitHandler> handlers = new List<ISubmitHandler>();
            foreach (ISubmitHandler handler in selected.GetComponents<ISubmitHandler>())
                if (!(handler is Behaviour b) || b.isActiveAndEnabled)
                    handlers.Add(handler);
            foreach (ISubmitHandler handler in handlers)
                handler.OnSubmit(eventData);
        }
    }
}
