/*
 * Plays a list of localized story messages one after another through a UIStoryMessage panel, with
 * an optional black ribbon that slides in before the first message and out after the last. The
 * public StartStory stores the list and end callback and may push a dialog game context. The
 * private StartStory then resets the panel and starts the sequence. Next launches the message at
 * progression, advances the index, and ends the story once the index passes the list. Skip jumps
 * straight to the end, and subclasses hook in through ShowArrowContinue, OnStoryEnd, OnEndDelayed
 * and Update.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using ZenveVik.GameSystems.Contexts;
using DG.Tweening;
using FMODUnity;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.EventSystems;
using ZenveVik.Utils.I2Localization;
using I2.Loc;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class StoryManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so it reflects whichever instance last started or ended a story; set true in the
        /// public StartStory and false in OnEnd.
        /// </summary>
        public static bool isDisplayed;

        [SerializeField]
        StoryMessageConfig config;

        /// <summary>
        /// Copied from config in Start, so other code can read the sentence-length table without a
        /// reference to this component.
        /// </summary>
        public static StoryMessageConfig staticConfig;
        
        #region Serialize Fields
        #pragma warning disable
        [SerializeField] Image imageCover;

        [SerializeField] Image imgBlackRibbon;
        [SerializeField] Button btnContinue;

        /// <summary>
        /// Given the controller selection when a story starts, unless disableGameContext is set.
        /// </summary>
        [SerializeField] protected GameObject gamepadButtonToSelect;

        [SerializeField] bool disableGameContext;
        #pragma warning restore
        #endregion Serialize Fields

        #region Delegates
        /// <summary>
        /// Raised only from Validate, when a message that is still being revealed is forced to show
        /// in full.
        /// </summary>
        public event Action<int> OnMessageEnd;
        #endregion Delegates

        #region Variables
        
        protected List<StoryMessage> messages = new List<StoryMessage>();

        /// <summary>
        /// Stored by the public StartStory and called one frame after the story ends, from
        /// OnEndDelayed.
        /// </summary>
        Action OnEndCallback;

        /// <summary>
        /// Index of the next message to launch; -1 means no story is running, which InProgress and
        /// Next both rely on.
        /// </summary>
        [ShowInInspector]
        protected int progression = -1;
        #pragma warning disable
        [SerializeField]
        protected UIStoryMessage uiStoryMessage;
        #pragma warning restore
        #endregion Variables

        #region Methods

        protected void Start()
        {
            staticConfig = config;

            if (uiStoryMessage != null)
            {
                // Next is subscribed here, so moving from one message to the next is driven by the
                // panel's OnValidate event.
                uiStoryMessage.OnValidate += Next;
            }

            if (imageCover != null)
            {
                // The cover stays active but fully transparent, and with raycastTarget off it lets
                // clicks through until a story starts.
                imageCover.gameObject.SetActive(true);
                imageCover.color = new Color(0, 0, 0, 0);
                imageCover.raycastTarget = false;
            }

            if (btnContinue != null)
            {
                btnContinue.gameObject.SetActive(false);
            }

            if (imgBlackRibbon != null)
            {
                imgBlackRibbon.gameObject.SetActive(false);
            }
        }

        protected virtual void Update()
        {
            
        }

        void StartStory()
        {
            uiStoryMessage.Clean();
            progression = 0;

            if (imageCover != null)
            {
                imageCover.raycastTarget = true;
            }

            if (btnContinue != null)
            {
                btnContinue.gameObject.SetActive(true);
            }

            if (imgBlackRibbon != null)
            {
                imgBlackRibbon.gameObject.SetActive(true);

                // Parks the ribbon one ribbon-height below its resting spot, so a ribbon 120 high
                // starts at y = -120, then slides it to 0 over half a second; the first message
                // launches only when the slide completes.
                imgBlackRibbon.rectTransform.anchoredPosition = new Vector2(0, -imgBlackRibbon.rectTransform.sizeDelta.y);

                imgBlackRibbon.rectTransform.DOAnchorPosY(0, 0.5f)
                    .OnComplete(Next);
            }
            else
            {
                // With no ribbon there is nothing to wait for, so the first message launches at
                // once.
                Next();
            }
        }

        public void StartStory(List<StoryMessage> messages, Action OnEndCallback)
        {
            isDisplayed = true;

            this.messages = messages;
            this.OnEndCallback = OnEndCallback;

            if (!disableGameContext)
            {
                // Skipped when disableGameContext is set; OnEnd checks the same flag before
                // removing the layer, so the push and the pop stay paired.
                GameContextSystem.AddLayer(GameContext<Contexts.GameContextDialog>.Instance, GameContextSystem.INDEX.MAIN);
                ControllerManager.SetSelectedObject(gamepadButtonToSelect);
            }

            StartStory();
        }

        protected void Next()
        {
            // A story already ended (skipped while its ribbon slid in) must not end again.
            if (progression < 0) return;
            // A message is launched before progression is incremented, so after the last one
            // (index Count - 1) progression equals Count and the following Next call ends the
            // story.
            if (progression < messages.Count && progression >= 0)
            {
                LaunchMessage(messages[progression]);
            }
            else
            {
                OnEnd();
                return;
            }

            progression++;
        }

        void LaunchMessage(StoryMessage storyMessage)
        {
            Sprite portrait;
            string character;

            // A message with a Character asset takes its portrait and name from it; otherwise the
            // message's own portrait and name fields are used.
            if (storyMessage.character != null)
            {
                portrait = storyMessage.character.portrait;
                character = storyMessage.character.name;
            }
            else
            {
                portrait = storyMessage.portrait;
                character = storyMessage.name;
            }

            if(storyMessage.oneSoundEventOnly)
            {
                // With oneSoundEventOnly, the message's single dialogEvent is pushed once reading
                // starts, and Setup receives the inverted flag so it does not play its own sounds.
                uiStoryMessage.onStartReading += () =>
                {
                    uiStoryMessage.PushSound(storyMessage.dialogEvent);
                };
            }

            // Setup runs as a coroutine owned by this component, which is why Validate and
            // UITutoStoryBtnNext can cut it short with StopAllCoroutines.
            StartCoroutine(uiStoryMessage.Setup(character,
                                  storyMessage.GetText(),
                                  portrait,
                                  storyMessage.character,
                                  !storyMessage.oneSoundEventOnly, 
                                  ShowArrowContinue(),
                                  storyMessage.oneSentence));
        }

        /// <summary>
        /// Passed to Setup for every message; false here, and subclasses override it to show a
        /// continue arrow.
        /// </summary>
        protected virtual bool ShowArrowContinue()
        {
            return false;
        }

        public void Skip()
        {
            // Ends the story at once from whichever message is showing.
            progression = messages.Count;
            OnEnd();
        }

        void OnEnd()
        {
            isDisplayed = false;

            uiStoryMessage.Clean();
            // Reset to -1 before OnStoryEnd runs, so subclasses already see InProgress as false
            // there.
            progression = -1;

            if (!disableGameContext)
            {
                GameContextSystem.RemoveLayer(GameContext<Contexts.GameContextDialog>.Instance);
            }

            if (uiStoryMessage != null)
            {
                uiStoryMessage.End();
            }

            OnStoryEnd();

            if (imageCover != null)
            {
                imageCover.raycastTarget = false;
            }

            if (btnContinue != null)
            {
                btnContinue.gameObject.SetActive(false);
            }

            StartCoroutine(OnEndDelayed());
        }

        protected virtual IEnumerator OnEndDelayed()
        {
            // Waits one frame, then slides the ribbon back down by its own height over a quarter
            // second and calls the end callback.
            yield return 0;
            
            if (imgBlackRibbon != null)
            {
                imgBlackRibbon.rectTransform.DOAnchorPosY(-imgBlackRibbon.rectTransform.sizeDelta.y, 0.25f);
            }

            if (OnEndCallback != null)
            {
                OnEndCallback();
            }
        }

        public void Validate()
        {
            // A message still being revealed is shown in full and its Setup coroutine is stopped.
            // OnMessageEnd then gets progression - 1, the index of the message on screen, because
            // progression was already advanced past it. Otherwise the panel's Validate is called,
            // and moving on is left to its OnValidate event.
            if (uiStoryMessage.InProgress())
            {
                uiStoryMessage.DirectDisplay();
                StopAllCoroutines();

                OnMessageEnd?.Invoke(progression - 1);
            }
            else
            {
                if (uiStoryMessage != null)
                {
                    uiStoryMessage.Validate();
                }
            }
        }

        protected virtual void OnStoryEnd() { }

        public bool InProgress()
        {
            return progression != -1;
        }

        public int GetProgression()
        {
            return progression;
        }

        public bool IsLastMessage()
        {
            // True once the last message has been launched: with 3 messages, launching index 2
            // raises progression to 3, and 3 - 3 is 0.
            if (messages.Count - progression == 0)
                return true;
            return false;
        }

        #endregion

        /// <summary>
        /// Inspector-editable entry for one message; ConstraintTemplate drives ShowIf, so the name
        /// and portrait fields appear only when no Character asset is set.
        /// </summary>
        [Serializable]
        public class StoryMessage
        {
            [BoxGroup("Message"), AssetList(Path = "/Data/Story/Characters/")]
            public Character character;

            [BoxGroup("Message"), ShowIf("ConstraintTemplate")]
            public string name;

            [BoxGroup("Message"), ShowIf("ConstraintTemplate")]
            public Sprite portrait;

            [BoxGroup("Message")]
            public bool oneSoundEventOnly;

            [BoxGroup("Message")]
            public bool oneSentence;

            [BoxGroup("Message"), ShowIf("oneSoundEventOnly"), DrawWithUnity, SerializeField, FMODUnity.EventRef]
            public string dialogEvent;

            [BoxGroup("Message"), HideReferenceObjectPicker, I2LocTermsPopup]
            public string text;

            bool ConstraintTemplate()
            {
                if (character == null)
                    return true;
                return false;
            }

            /// <summary>
            /// Treats text as a localization term and returns its translated, formatted string for
            /// the current language.
            /// </summary>
            public string GetText()
            {
                return I2LocalizationManager.TranslateAndFormat(text);
            }
        }
    }
}
