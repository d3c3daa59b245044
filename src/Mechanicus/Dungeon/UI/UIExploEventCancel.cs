using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Leave button of a glyph event. Pressing it asks to close the event it was shown for; it
    /// hides itself so the request is sent once.
    /// </summary>
    public class UIExploEventCancel : UIStateButton
    {
        private INodeDungeonEvent nodeEvent;
        private bool listening;

        public void Show(INodeDungeonEvent nodeEvent)
        {
            this.nodeEvent = nodeEvent;
            if (!listening)
            {
                OnPressed += Pressed;
                listening = true;
            }

            gameObject.SetActive(true);
            Enable();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Pressed()
        {
            if (state == STATE.DISABLE || nodeEvent == null)
            {
                return;
            }

            gameObject.SafePlayOneShotAttached("event:/UI/UI_EXPLORATION/M_EXPLO_Bouton_Continue");
            INodeDungeonEvent closing = nodeEvent;
            nodeEvent = null;
            Hide();
            InputEvents.OnEventCloseTriggered.Dispatch(closing);
        }
    }
}
