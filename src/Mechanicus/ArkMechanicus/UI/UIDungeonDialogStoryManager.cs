/*
 * A StoryManager for dungeon dialogs that plugs into IUIElement initialization and lets the player
 * skip a running story with gamepad cancel or Escape.
 */
using UnityEngine;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIDungeonDialogStoryManager : StoryManager, IUIElement
    {
        void IUIElement.Initialize()
        {
            // Initialize activates the object and then calls Hide, which validates whatever the
            // panel holds.
            gameObject.SetActive(true);
            Hide();
        }

        public void Hide()
        {
            if(uiStoryMessage != null)
            {
                uiStoryMessage.Validate();
            }
        }

        protected override void Update()
        {
            base.Update();

            // Skip input is read only while a story runs; the gamepad branch returns after
            // skipping, so Escape cannot trigger a second Skip in the same frame.
            if(!InProgress())
            {
                return;
            }

            if(ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (ControllerManager.Player?.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL)) == true)
                {
                    Skip();
                    return;
                }
            }
             
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                Skip();
            }
        }
    }
}
