/*
 * Tutorial version of StoryManager, reachable through the static Instance, that shows a message
 * list at one of five anchor positions. TryOpen plays a tutorial only once per TutorialState: it
 * pushes the tutorial game context, locks UIArkMechanicus and marks the state ended before
 * reading. Read restarts the base sequence directly, without the ribbon or dialog context of the
 * base StartStory. OnStoryEnd, called from the base OnEnd, hides the next button, pops the
 * context, unlocks the UI and runs the caller's callback.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UITutoStoryManager : StoryManager
    {
        #region Enums
        /// <summary>
        /// Each value is mapped to one of the serialized anchor transforms in SetPosition.
        /// </summary>
        public enum POSITION
        {
            MIDDLE,
            BOTTOM,
            LEFT,
            TOP,
            RIGHT,
        }
        #endregion

        #region Serialize Fields
        #pragma warning disable
        [SerializeField] Transform tMiddle;
        [SerializeField] Transform tLeft;
        [SerializeField] Transform tRight;
        [SerializeField] Transform tTop;
        [SerializeField] Transform tBottom;
        #pragma warning restore
        #endregion

        #region Variables
        
        public static UITutoStoryManager Instance;
        
        /// <summary>
        /// Kept apart from the base class's end callback and invoked from OnStoryEnd.
        /// </summary>
        System.Action callbackEnd;
        #pragma warning disable
        [SerializeField] UITutoStoryBtnNext btnNext;
        [SerializeField] UIButton btnValidate;
        #pragma warning restore
        #endregion

        #region MonoMethods
        void Awake()
        {
            // The last instance to wake becomes Instance; Hide then clears the panel and hides
            // both buttons, so the tutorial starts hidden.
            Instance = this;
            gameObject.SetActive(true);

            Hide();
        }

        public void Hide()
        {
            if (uiStoryMessage != null)
            {
                uiStoryMessage.Validate();
            }

            if (btnNext != null)
            {
                btnNext.gameObject.SetActive(false);
            }

            if(btnValidate != null)
            {
                btnValidate.gameObject.SetActive(false);
            }
        }

        protected override void Update()
        {
            base.Update();

            CheckSkip();

            if (btnValidate != null)
            {
                // The validate button appears only after the last message has been launched,
                // because IsLastMessage needs progression to equal the message count.
                if (InProgress() && IsLastMessage())
                {
                    btnValidate.gameObject.SetActive(true);
                }
                else
                {
                    btnValidate.gameObject.SetActive(false);
                }
            }
        }
        #endregion
        void CheckSkip()
        {
            if (!InProgress())
            {
                return;
            }

            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (ControllerManager.Player?.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL)) == true)
                {
                    Skip();
                    return;
                }
            }

            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Skip();
            }
        }

        #region Story

        public void TryOpen(POSITION position, List<StoryMessage> messages, SaveDataArkMechanicusStory.TutorialState tutorialState, System.Action callbackEnd = null)
        {
            if(tutorialState.isEnded)
            {
                return;
            }

            GameContextSystem.AddLayer(GameContext<Contexts.GameContextDungeonTutorial>.Instance, GameContextSystem.INDEX.MAIN);

            if(gamepadButtonToSelect != null)
            {
                ControllerManager.SetSelectedObject(gamepadButtonToSelect.gameObject);
            }

            UIArkMechanicus.IsLocked = true;

            if(btnValidate != null)
            {
                btnValidate.UnSelect();
            }

            this.callbackEnd = callbackEnd;
            // Marked ended before the messages are read, so a later TryOpen with the same state
            // returns at once, even if this tutorial is skipped.
            tutorialState.isEnded = true;
            Read(position, messages);
        }

        void Read(POSITION position, List<StoryMessage> messages)
        {
            // Unlike the base StartStory, no ribbon slides in and isDisplayed is left untouched,
            // so the first message launches at once through Next.
            uiStoryMessage.Clean();
            SetPosition(position);
            this.messages = messages;

            progression = 0;

            if (btnNext != null)
            {
                btnNext.Show();
            }

            Next();
        }

        /// <summary>
        /// Passed to every Setup call, so tutorial messages show the continue arrow.
        /// </summary>
        protected override bool ShowArrowContinue()
        {
            return true;
        }

        void SetPosition(POSITION position)
        {
            // Moves the whole panel to the chosen anchor's world position; all five enum values
            // have a case.
            switch(position)
            {
                case POSITION.MIDDLE:
                    transform.position = tMiddle.position;
                    break;
                case POSITION.LEFT:
                    transform.position = tLeft.position;
                    break;
                case POSITION.RIGHT:
                    transform.position = tRight.position;
                    break;

                case POSITION.BOTTOM:
                    transform.position = tBottom.position;
                    break;

                case POSITION.TOP:
                    transform.position = tTop.position;
                    break;
            }
        }

        protected override void OnStoryEnd()
        {
            // Runs inside the base OnEnd after progression is reset to -1, so InProgress is
            // already false and Update hides btnValidate on the next frame.
            base.OnStoryEnd();

            if (btnNext != null)
            {
                btnNext.Hide();
            }

            if (btnValidate != null)
            {
                btnValidate.UnSelect();
            }

            GameContextSystem.RemoveLayer(GameContext<Contexts.GameContextDungeonTutorial>.Instance);
            UIArkMechanicus.IsLocked = false;

            if (callbackEnd != null)
            {
                callbackEnd();
            }
        }
        #endregion

        public void SetButtonNext(bool active)
        {
            // Toggles the button directly, without the fade used by its Show and Hide.
            if(btnNext != null)
                btnNext.gameObject.SetActive(active);
        }
    }
}
