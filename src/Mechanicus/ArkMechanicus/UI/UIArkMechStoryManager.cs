/*
 * Wraps the StoryManager found among its children, letting the player skip a running story with
 * the gamepad cancel button or the Escape key. It can also hide the sector UI when a story starts
 * and bring it back when the story ends.
 */
using System;
using UnityEngine;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechStoryManager : MonoBehaviour
    {
        private StoryManager storyManager;

        private void Awake()
        {
            storyManager = GetComponentInChildren<StoryManager>();
        }

        private void Update()
        {
            if(!storyManager.InProgress())
            {
                return;
            }

            // The gamepad branch returns after skipping, so the Escape check cannot call Skip a
            // second time in the same frame.
            if(ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (ControllerManager.Player?.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL)) == true)
                {
                    storyManager.Skip();
                    return;
                }
            }
             
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                storyManager.Skip();
            }
        }

        public bool InProgress()
        {
            return storyManager.InProgress();
        }

        public void StartStory(System.Collections.Generic.List<StoryManager.StoryMessage> messages, Action OnEndCallback, bool hideUi = false, bool showUiAtEnd = false)
        {
            if(hideUi)
            {
                UIArkMechanicus.HideSectorsUI();
            }

            if (showUiAtEnd)
            {
                // The original callback is copied to temp because the parameter is reassigned just
                // below. The wrapper calls the copy, so it restores the sectors and the mission
                // window first and then runs the caller's callback once.
                Action temp = OnEndCallback;
                OnEndCallback = () =>
                {
                    UIArkMechanicus.ShowSectorsUI();
                    UIArkMechanicus.DisplaySectorUI(UIArkMechanicus.GetWindow<UIArkMechWindowMission>(), true);

                    temp?.Invoke();
                };
            }

            storyManager.StartStory(messages, OnEndCallback);
        }
    }
}
