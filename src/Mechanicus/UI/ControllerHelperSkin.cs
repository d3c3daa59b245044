/*
 * Draws one visual variant of the controller hint bar: a container, a title label and eight action
 * labels. Each SetActionN stores the Action in a table keyed by slot and renders it. When
 * ControllerManager reports a controller-type change, every stored action is rendered again so its
 * action label is translated anew. Setup hides all labels and subscribes to that event. OnDestroy
 * unsubscribes; the owning ControllerHelper calls it, since this is a plain serializable class.
 */
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Mechanicus.UI
{
    [System.Serializable]
    // ------------------------------------------------------------------------- 
    public class ControllerHelperSkin
    {
        /// <summary>
        /// Public so ControllerHelper.SetSkin can show or hide the whole variant.
        /// </summary>
        public GameObject container;

        [SerializeField]
        private TextMeshProUGUI txtTitle;

        [SerializeField]
        private TextMeshProUGUI txtAction1;

        [SerializeField]
        private TextMeshProUGUI txtAction2;

        [SerializeField]
        private TextMeshProUGUI txtAction3;

        [SerializeField]
        private TextMeshProUGUI txtAction4;

        [SerializeField]
        private TextMeshProUGUI txtAction5;

        [SerializeField]
        private TextMeshProUGUI txtAction6;

        [SerializeField]
        private TextMeshProUGUI txtAction7;

        [SerializeField]
        private TextMeshProUGUI txtAction8;

        /// <summary>
        /// Holds the last action set per slot. It is seeded with an empty Action for each of the
        /// eight ids, so the controller-change handler always has eight entries to redraw, and
        /// entries without text leave their labels hidden. It is shown read-only in the Odin
        /// inspector.
        /// </summary>
        [ShowInInspector, ReadOnly]
        private Dictionary<ControllerHelper.ACTION_ID, ControllerHelper.Action> actions = new Dictionary<ControllerHelper.ACTION_ID, ControllerHelper.Action>
        {
            {  ControllerHelper.ACTION_ID.ACTION_1,  new ControllerHelper.Action(ControllerHelper.ACTION_ID.ACTION_1) },
            {  ControllerHelper.ACTION_ID.ACTION_2,  new ControllerHelper.Action(ControllerHelper.ACTION_ID.ACTION_2) },
            {  ControllerHelper.ACTION_ID.ACTION_3,  new ControllerHelper.Action(ControllerHelper.ACTION_ID.ACTION_3) },
            {  ControllerHelper.ACTION_ID.ACTION_4,  new ControllerHelper.Action(ControllerHelper.ACTION_ID.ACTION_4) },
            {  ControllerHelper.ACTION_ID.ACTION_5,  new ControllerHelper.Action(ControllerHelper.ACTION_ID.ACTION_5) },
            {  ControllerHelper.ACTION_ID.ACTION_6,  new ControllerHelper.Action(ControllerHelper.ACTION_ID.ACTION_6) },
            {  ControllerHelper.ACTION_ID.ACTION_7,  new ControllerHelper.Action(ControllerHelper.ACTION_ID.ACTION_7) },
            {  ControllerHelper.ACTION_ID.ACTION_8,  new ControllerHelper.Action(ControllerHelper.ACTION_ID.ACTION_8) },
        };

        public void Setup()
        {
            txtTitle.gameObject.SetActive(false);
            txtAction1.gameObject.SetActive(false);
            txtAction2.gameObject.SetActive(false);
            txtAction3.gameObject.SetActive(false);
            txtAction4.gameObject.SetActive(false);
            txtAction5.gameObject.SetActive(false);
            txtAction6.gameObject.SetActive(false);
            txtAction7.gameObject.SetActive(false);
            txtAction8.gameObject.SetActive(false);

            // Removing the handler before adding it keeps it registered once, even when Setup runs
            // more than once.
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
        }

        /// <summary>
        /// Unity does not call this here, since this class is not a component;
        /// ControllerHelper.OnDestroy forwards to it.
        /// </summary>
        public void OnDestroy()
        {
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
        }

        /// <summary>
        /// The new controller type is not used directly. Each stored action is redrawn through
        /// RefreshAction, which asks I2LocalizationConfig for the global action's text again.
        /// </summary>
        void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            foreach (ControllerHelper.Action action in actions.Values)
            {
                // The switch sends each stored action to the label of its own slot.
                switch (action.actionId)
                {
                    case ControllerHelper.ACTION_ID.ACTION_1:
                        {
                            RefreshAction(txtAction1, action);
                        }
                        break;
                    case ControllerHelper.ACTION_ID.ACTION_2:
                        {
                            RefreshAction(txtAction2, action);
                        }
                        break;
                    case ControllerHelper.ACTION_ID.ACTION_3:
                        {
                            RefreshAction(txtAction3, action);
                        }
                        break;
                    case ControllerHelper.ACTION_ID.ACTION_4:
                        {
                            RefreshAction(txtAction4, action);
                        }
                        break;
                    case ControllerHelper.ACTION_ID.ACTION_5:
                        {
                            RefreshAction(txtAction5, action);
                        }
                        break;
                    case ControllerHelper.ACTION_ID.ACTION_6:
                        {
                            RefreshAction(txtAction6, action);
                        }
                        break;
                    case ControllerHelper.ACTION_ID.ACTION_7:
                        {
                            RefreshAction(txtAction7, action);
                        }
                        break;
                    case ControllerHelper.ACTION_ID.ACTION_8:
                        {
                            RefreshAction(txtAction8, action);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Hides the labels but keeps the stored actions, so a later controller-type change redraws
        /// and shows any action that has text.
        /// </summary>
        public void Close()
        {
            txtTitle.gameObject.SetActive(false);
            txtAction1.gameObject.SetActive(false);
            txtAction2.gameObject.SetActive(false);
            txtAction3.gameObject.SetActive(false);
            txtAction4.gameObject.SetActive(false);
            txtAction5.gameObject.SetActive(false);
            txtAction6.gameObject.SetActive(false);
            txtAction7.gameObject.SetActive(false);
            txtAction8.gameObject.SetActive(false);
        }

        /// <summary>
        /// An empty or null title hides the label instead of showing blank text.
        /// </summary>
        public void SetTitle(string text = null)
        {
            if (!string.IsNullOrEmpty(text))
            {
                txtTitle.gameObject.SetActive(true);
                txtTitle.text = text;
            }
            else
            {
                txtTitle.gameObject.SetActive(false);
            }
        }
        public void SetAction1(ControllerHelper.Action action)
        {
            SetAction(txtAction1, action);
        }
        public void SetAction2(ControllerHelper.Action action)
        {
            SetAction(txtAction2, action);
        }
        public void SetAction3(ControllerHelper.Action action)
        {
            SetAction(txtAction3, action);
        }
        public void SetAction4(ControllerHelper.Action action)
        {
            SetAction(txtAction4, action);
        }
        public void SetAction5(ControllerHelper.Action action)
        {
            SetAction(txtAction5, action);
        }
        public void SetAction6(ControllerHelper.Action action)
        {
            SetAction(txtAction6, action);
        }
        public void SetAction7(ControllerHelper.Action action)
        {
            SetAction(txtAction7, action);
        }
        public void SetAction8(ControllerHelper.Action action)
        {
            SetAction(txtAction8, action);
        }

        /// <summary>
        /// A missing label makes the call a no-op: the action is neither stored nor drawn.
        /// </summary>
        private void SetAction(TextMeshProUGUI txtAction, ControllerHelper.Action action)
        {
            if (txtAction == null)
                return;

            // Overwrites the slot's entry, so the table always holds the latest action for
            // redraws.
            actions[action.actionId] = action;
            RefreshAction(txtAction, action);
        }

        private void RefreshAction(TextMeshProUGUI txtAction, ControllerHelper.Action action)
        {
            if (txtAction == null)
                return;

            // The translation is fetched before the text check and, when not empty, is placed
            // before the text with a space. With an empty translation, only the text is shown.
            string controllerActionText = I2LocalizationConfig.GetGlobalActionTranslation(action.globalAction);

            if (!string.IsNullOrEmpty(action.text))
            {
                // action is a struct passed by value, so localization params are applied to this
                // copy only. The stored entry keeps its raw text, and params are applied afresh on
                // every redraw.
                LocalizationManager.ApplyLocalizationParams(ref action.text);

                txtAction.gameObject.SetActive(true);

                if (!string.IsNullOrEmpty(controllerActionText))
                {
                    // Example: a translation of "X" and the text "Select" give "X Select".
                    txtAction.text = controllerActionText + " " + action.text;
                }
                else
                {
                    txtAction.text = action.text;
                }
            }
            else
            {
                // An empty text hides the line whatever the global action is.
                txtAction.gameObject.SetActive(false);
            }
        }
    }
}
