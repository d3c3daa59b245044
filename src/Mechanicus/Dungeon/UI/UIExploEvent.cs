/*
 * Drives the dungeon event panel: Show animates it open, ShowDialog fills in the illustration and
 * text, ShowDialogActions builds one shuffled button per choice, and Hide runs a timed coroutine
 * that clears the buttons and closes the panel. The static isDisplayed flag is set by Show and
 * cleared by HideSequence, so a second Show while the panel is open does nothing. The actions list
 * holds the live buttons; ShowDialog, ShowDialogActions and HideSequence each destroy and clear
 * it. The action buttons call back into DisplayActionDescription and HideActionDescription on
 * hover, and rewards are added through CreateReward and removed with CleanReward.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.UI {
    public class UIExploEvent : MonoBehaviour, IUIElement {
        [SerializeField]
        private Image imgBG;
        /// <summary>
        /// Scaled from zero height to full height on each Show.
        /// </summary>
        [SerializeField]
        private GameObject imgBGBorder;
        /// <summary>
        /// Full-screen image faded almost opaque on Show and back to transparent on Hide.
        /// </summary>
        [SerializeField]
        private Image imgBlockRaycast;
        [SerializeField]
        private Image imgIllustration;
        [SerializeField]
        private TextMeshProUGUI txtDescription;
        [SerializeField]
        private TextMeshProUGUI txtActionDescription;
        [SerializeField]
        private Transform containerAction;
        [SerializeField]
        private UIExploEventActionText prefabEventActionText;
        [SerializeField]
        private UIExploEventActionGlyph prefabEventActionGlyph;
        [SerializeField]
        private RectTransform rewardContainer;
        /// <summary>
        /// rewards is the panel that is toggled on and off, while rewardContainer is the parent of
        /// the reward instances.
        /// </summary>
        [SerializeField]
        private RectTransform rewards;
        [SerializeField]
        private UIReward prefabReward;
        /// <summary>
        /// Static, so it is shared by every instance of this panel.
        /// </summary>
        public static bool isDisplayed;
        /// <summary>
        /// Shown only when the dialog has at least one glyph choice, and hidden at the start of
        /// HideSequence.
        /// </summary>
        [SerializeField]
        private UIExploEventCancel btnEvent;

        /// <summary>
        /// Buttons created by ShowDialogActions, kept in display order so index 0 is the button
        /// numbered 1.
        /// </summary>
        private List<UIExploEventAction> actions = new List<UIExploEventAction>();

        /// <summary>
        /// Starts the action description text and its child images fully transparent so
        /// DisplayActionDescription can fade them in, then hides the panel; every direct child of
        /// the description is expected to carry an Image.
        /// </summary>
        public void Initialize() {
            txtActionDescription.alpha = 0f;

            foreach (Transform transform in txtActionDescription.transform) {
                Image component = transform.GetComponent<Image>();
                component.color = new Color(component.color.r, component.color.g, component.color.b, 0f);
            }

            gameObject.SetActive(false);
        }

        public void Show(INodeDungeonEvent nodeEvent, bool isFirstTime) {
            // Runs before the isDisplayed check, so a call always cancels a running HideSequence,
            // even when it then returns early.
            StopAllCoroutines();

            if (isDisplayed) {
                return;
            }

            isDisplayed = true;

            // Sound and music only play on the first showing, so re-showing the same event is
            // silent.
            if (isFirstTime) {
                if (nodeEvent.GetDungeonEvent().type == DungeonEvent.TYPE.FIGHT) {
                    FmodExtensions.SafePlayOneShotAttached(Camera.main.gameObject, "event:/UI/UI_EXPLORATION/M_EXPLO_Panneau_FIGHT");
                    AssetLibrary.Get<SoundLibrary>().StopExploMusic();
                    AssetLibrary.Get<SoundLibrary>().StartMusicPreparationFight();
                }
                else {
                    FmodExtensions.SafePlayOneShotAttached(Camera.main.gameObject, "event:/UI/UI_EXPLORATION/M_EXPLO_Aparitions_PANNEAUX");
                    if (nodeEvent.GetDungeonEvent().type == DungeonEvent.TYPE.GLYPH) {
                        FmodExtensions.SafePlayOneShotAttached(Camera.main.gameObject, "event:/UI/UI_EXPLORATION/M_EXPLO_aparitions_PANNEAUX_DEVICE");
                    }
                }
            }


            gameObject.SetActive(true);

            imgBlockRaycast.color = new Color(imgBlockRaycast.color.r, imgBlockRaycast.color.g, imgBlockRaycast.color.b, 0f);
            imgBlockRaycast.DOKill();
            imgBlockRaycast.DOFade(0.99f, 0.5f);

            // Passing true finds inactive groups too, so groups hidden by HideSequence are turned
            // back on here at alpha 0.
            foreach (CanvasGroup canvasGroup in GetComponentsInChildren<CanvasGroup>(true)) {
                canvasGroup.gameObject.SetActive(true);
                canvasGroup.alpha = 0f;
            }

            imgBGBorder.transform.localScale = new Vector3(1f, 0f, 1f);
            imgBGBorder.transform.DOKill();
            imgBGBorder.transform.DOScale(Vector3.one, 0.2f);

            transform.localScale = Vector3.one * 0.75f;
            transform.DOKill();
            transform.DOScale(1f, 0.2f);

            imgBG.color = new Color(1f, 1f, 1f, 0f);
            imgBG.DOKill();
            // The content fades in only after the background: 0.2 s delay plus 0.2 s fade, so at
            // about 0.4 s every canvas group fades to 1 over 0.2 s.
            imgBG.DOFade(1f, 0.2f).SetDelay(0.2f).OnComplete(() => {
                foreach (CanvasGroup canvasGroup in GetComponentsInChildren<CanvasGroup>()) {
                    canvasGroup.DOKill();
                    canvasGroup.DOFade(1f, 0.2f);
                }
            });
        }

        /// <summary>
        /// Unity cannot start a coroutine on an inactive object, so an already hidden panel is left
        /// alone.
        /// </summary>
        public void Hide() {
            if (gameObject.activeInHierarchy) {
                StopAllCoroutines();
                StartCoroutine(HideSequence());
            }
        }

        /// <summary>
        /// Timeline: clear the flag and the cancel button, wait a frame, hide content and destroy
        /// the buttons, fade the blocker over 1 s, then fade the description and wait 0.5 s so that
        /// fade finishes before the object is deactivated.
        /// </summary>
        private IEnumerator HideSequence() {
            btnEvent.gameObject.SetActive(false);

            // Cleared before the fade, so a Show during the close passes its check and its
            // StopAllCoroutines ends this sequence.
            isDisplayed = false;

            yield return 0;

            foreach (CanvasGroup canvasGroup in GetComponentsInChildren<CanvasGroup>()) {
                canvasGroup.gameObject.SetActive(false);
            }

            foreach (UIExploEventAction uiExploEventAction in actions) {
                Destroy(uiExploEventAction.gameObject);
            }

            actions.Clear();

            imgBlockRaycast.DOKill();

            yield return imgBlockRaycast.DOFade(0f, 1f).WaitForCompletion();

            yield return 0;

            HideActionDescription();

            yield return new WaitForSeconds(0.5f);

            yield return 0;

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Replaces the illustration and description and removes any existing buttons;
        /// ShowDialogActions is expected to follow to add the new choices.
        /// </summary>
        public void ShowDialog(DungeonEventDialogInfo dungeonEventDialogInfo, bool isVictoryAction) {
            if (isVictoryAction) {
                FmodExtensions.SafePlayOneShotAttached(gameObject, "event:/UI/UI_EXPLORATION/M_Jingle_apresFIGHT_Panneau_EXPLO");
            }

            if (dungeonEventDialogInfo.illustration != null) {
                imgIllustration.gameObject.SetActive(true);
                imgIllustration.sprite = dungeonEventDialogInfo.illustration;
            }
            else {
                imgIllustration.gameObject.SetActive(false);
            }

            txtDescription.text = I2LocalizationManager.TranslateAndFormat(dungeonEventDialogInfo.GetDescription(), new object[0]);
            // A description that translates to an empty string hides its text object instead of
            // leaving an empty block.
            if (string.IsNullOrEmpty(txtDescription.text)) {
                txtDescription.gameObject.SetActive(false);
            }
            else {
                txtDescription.gameObject.SetActive(true);
            }

            foreach (UIExploEventAction uiExploEventAction in actions) {
                Destroy(uiExploEventAction.gameObject);
            }

            actions.Clear();
        }

        public void ShowDialogActions(DungeonEventDialogInfo dungeonEventDialogInfo) {
            foreach (UIExploEventAction uiExploEventAction in actions) {
                Destroy(uiExploEventAction.gameObject);
            }

            actions.Clear();

            // One glyph choice is enough to switch the whole dialog to glyph buttons, so any
            // non-glyph choices in it are also shown with the glyph prefab.
            List<DungeonEventDialogActionInfo> glyphActions = dungeonEventDialogInfo.actions.FindAll(a => a.eventDialogChoice.isGlyph);
            if (glyphActions.Count > 0) {
                btnEvent.Show(dungeonEventDialogInfo.nodeEvent);

                List<DungeonEventDialogActionInfo> orderedActions = new List<DungeonEventDialogActionInfo>();
                orderedActions.AddRange(dungeonEventDialogInfo.actions);
                // Display order is random on each call; numbering follows the shuffled order, not
                // the data order.
                orderedActions.Shuffle();

                int index = 1;
                foreach (DungeonEventDialogActionInfo info in orderedActions) {
                    UIExploEventAction uiexploEventAction = (UIExploEventAction) Instantiate(prefabEventActionGlyph, containerAction);
                    uiexploEventAction.Initialize(info, index);
                    actions.Add(uiexploEventAction);

                    // The first created button gets controller focus, matching what
                    // GamepadSelectFirstAction selects later.
                    if (index == 1) {
                        ControllerManager.SetSelectedObject(uiexploEventAction.buttonToSelect);
                    }

                    index++;
                }
            }
            else {
                // Text dialogs have no cancel button.
                btnEvent.gameObject.SetActive(false);
                int index = 1;
                List<DungeonEventDialogActionInfo> orderedActions = new List<DungeonEventDialogActionInfo>(dungeonEventDialogInfo.actions);
                orderedActions.Shuffle();
                foreach (DungeonEventDialogActionInfo info in orderedActions) {
                    UIExploEventAction uiexploEventAction = (UIExploEventAction) Instantiate(prefabEventActionText, containerAction);
                    uiexploEventAction.Initialize(info, index);
                    actions.Add(uiexploEventAction);
                    if (index == 1) {
                        ControllerManager.SetSelectedObject(uiexploEventAction.buttonToSelect);
                    }

                    index++;
                }
            }
        }

        /// <summary>
        /// Does nothing when no buttons exist; otherwise selects the first shown button in UI input
        /// mode.
        /// </summary>
        public void GamepadSelectFirstAction() {
            if (actions == null || actions.Count == 0) {
                return;
            }

            ControllerManager.SetSelectedObject(actions[0].buttonToSelect, SUB_INPUT_MODE.UI);
        }

        /// <summary>
        /// Makes the reward panel visible and returns a new reward entry for the caller to fill.
        /// </summary>
        public UIReward CreateReward() {
            rewards.gameObject.SetActive(true);
            return Instantiate(prefabReward, rewardContainer);
        }

        public void CleanReward() {
            // Walks the children backwards and destroys each one, then hides the reward panel.
            for (int i = rewardContainer.childCount - 1; i >= 0; i--) {
                Destroy(rewardContainer.GetChild(i).gameObject);
            }

            rewards.gameObject.SetActive(false);
        }

        public void DisplayActionDescription(string text) {
            // Empty text is ignored, so whatever description was shown before stays as it is.
            if (string.IsNullOrEmpty(text)) {
                return;
            }
            txtActionDescription.text = text;
            txtActionDescription.DOKill();
            txtActionDescription.DOFade(1f, 0.5f);

            foreach (Transform transform in txtActionDescription.transform) {
                transform.GetComponent<Image>().DOKill();
                transform.GetComponent<Image>().DOFade(1f, 0.5f);
            }
        }

        /// <summary>
        /// Fades the description and its child images out over 0.5 s without clearing the text.
        /// </summary>
        public void HideActionDescription() {
            txtActionDescription.DOKill();
            txtActionDescription.DOFade(0f, 0.5f);
            foreach (Transform transform in txtActionDescription.transform) {
                transform.GetComponent<Image>().DOKill();
                transform.GetComponent<Image>().DOFade(0f, 0.5f);
            }
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by the caller affect this panel.
        /// </summary>
        public List<UIExploEventAction> GetActions() {
            return actions;
        }
    }
}
