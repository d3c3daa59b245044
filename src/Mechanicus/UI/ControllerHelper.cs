/*
 * Shows a controller hint bar made of an optional title and up to eight action lines, drawn by one
 * required skin and an optional second one. Every setter forwards the same data to skin1 and, when
 * assigned, to skin2, then returns this so calls can be chained, as in
 * SetTitle(...).SetAction1(...). Setup must run before controller-type changes are picked up,
 * since it subscribes both skins; OnDestroy unsubscribes them. SetSkin decides which skin's
 * container is visible.
 */
using I2.Loc;
using Mechanicus;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;
using TMPro;
using UnityEngine;

namespace Mechanicus.UI
{
    public class ControllerHelper : MonoBehaviour
    {
        /// <summary>
        /// Describes one hint line: the slot it fills, its text, and the global action whose
        /// translated label is put in front of the text.
        /// </summary>
        [System.Serializable]
        public struct Action
        {
            public ACTION_ID actionId;
            public string text;
            public I2LocalizationConfig.GLOBAL_ACTION globalAction;

            /// <summary>
            /// Chaining to this() zero-initializes the struct, so text is null and globalAction is
            /// the enum's default value. ControllerHelperSkin seeds its table with these empty
            /// actions.
            /// </summary>
            public Action(ACTION_ID actionId) : this()
            {
                this.actionId = actionId;
            }

            public Action(ACTION_ID actionId, string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
            {
                this.actionId = actionId;
                this.text = text;
                this.globalAction = globalAction;
            }
        }

        public enum ACTION_ID
        {
            ACTION_1,
            ACTION_2,
            ACTION_3,
            ACTION_4,
            ACTION_5,
            ACTION_6,
            ACTION_7,
            ACTION_8,
        }

        public enum SKIN
        {
            SKIN_1,
            SKIN_2,
        }

        /// <summary>
        /// skin1 is used without null checks everywhere, so it must be assigned; skin2 is optional
        /// and skipped when null.
        /// </summary>
        [SerializeField]
        private ControllerHelperSkin skin1;

        [SerializeField]
        private ControllerHelperSkin skin2;

        /// <summary>
        /// Hides the title and all action lines on each skin and subscribes the skins to
        /// controller-type changes. Calling it again does not subscribe twice.
        /// </summary>
        public void Setup()
        {
            skin1.Setup();

            if (skin2 != null)
                skin2.Setup();
        }

        private void OnDestroy()
        {
            skin1.OnDestroy();

            if (skin2 != null)
                skin2.OnDestroy();
        }

        /// <summary>
        /// Only toggles containers; both skins keep receiving titles and actions, so switching
        /// shows up-to-date content.
        /// </summary>
        public void SetSkin(SKIN skin)
        {
            switch (skin)
            {
                case SKIN.SKIN_1:
                    {
                        skin1.container.SetActive(true);

                        if (skin2 != null)
                            skin2.container.SetActive(false);
                    }
                    break;
                case SKIN.SKIN_2:
                    {
                        skin1.container.SetActive(false);

                        if (skin2 != null)
                            skin2.container.SetActive(true);
                    }
                    break;
            }
        }

        public void Open()
        {
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hide only deactivates this object, so the title and actions stay as set and reappear on
        /// Open. Close also hides every line inside the skins.
        /// </summary>
        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        public void Close()
        {
            this.gameObject.SetActive(false);

            skin1.Close();

            if (skin2 != null)
                skin2.Close();
        }

        /// <summary>
        /// A null or empty title hides the title label in each skin.
        /// </summary>
        public ControllerHelper SetTitle(string text = null)
        {
            skin1.SetTitle(text);

            if (skin2 != null)
                skin2.SetTitle(text);

            return this;
        }

        /// <summary>
        /// Calls each SetActionN with null text and NONE, which hides all eight lines because an
        /// empty text turns a line off. The title is left as it is.
        /// </summary>
        public ControllerHelper ClearHelper()
        {
            return SetAction1()
            .SetAction2()
            .SetAction3()
            .SetAction4()
            .SetAction5()
            .SetAction6()
            .SetAction7()
            .SetAction8();
        }

        /// <summary>
        /// Builds an Action for slot 1 from the text and global action; called with no arguments,
        /// it clears the line.
        /// </summary>
        public ControllerHelper SetAction1(string text = null, I2LocalizationConfig.GLOBAL_ACTION action = I2LocalizationConfig.GLOBAL_ACTION.NONE)
        {
            return SetAction1(new Action(ACTION_ID.ACTION_1, text, action));
        }

        public ControllerHelper SetAction1(Action action)
        {
            skin1.SetAction1(action);

            if (skin2 != null)
                skin2.SetAction1(action);

            return this;
        }

        /// <summary>
        /// Follows the same pattern as slot 1, as do slots 3 to 8.
        /// </summary>
        public ControllerHelper SetAction2(string text = null, I2LocalizationConfig.GLOBAL_ACTION action = I2LocalizationConfig.GLOBAL_ACTION.NONE)
        {
            return SetAction2(new Action(ACTION_ID.ACTION_2, text, action));
        }

        public ControllerHelper SetAction2(Action action)
        {
            skin1.SetAction2(action);

            if (skin2 != null)
                skin2.SetAction2(action);

            return this;
        }

        public ControllerHelper SetAction3(string text = null, I2LocalizationConfig.GLOBAL_ACTION action = I2LocalizationConfig.GLOBAL_ACTION.NONE)
        {
            return SetAction3(new Action(ACTION_ID.ACTION_3, text, action));
        }

        public ControllerHelper SetAction3(Action action)
        {
            skin1.SetAction3(action);

            if (skin2 != null)
                skin2.SetAction3(action);

            return this;
        }

        public ControllerHelper SetAction4(string text = null, I2LocalizationConfig.GLOBAL_ACTION action = I2LocalizationConfig.GLOBAL_ACTION.NONE)
        {
            return SetAction4(new Action(ACTION_ID.ACTION_4, text, action));
        }

        public ControllerHelper SetAction4(Action action)
        {
            skin1.SetAction4(action);

            if (skin2 != null)
                skin2.SetAction4(action);

            return this;
        }


        public ControllerHelper SetAction5(string text = null, I2LocalizationConfig.GLOBAL_ACTION action = I2LocalizationConfig.GLOBAL_ACTION.NONE)
        {
            return SetAction5(new Action(ACTION_ID.ACTION_5, text, action));
        }

        public ControllerHelper SetAction5(Action action)
        {
            skin1.SetAction5(action);

            if (skin2 != null)
                skin2.SetAction5(action);

            return this;
        }

        public ControllerHelper SetAction6(string text = null, I2LocalizationConfig.GLOBAL_ACTION action = I2LocalizationConfig.GLOBAL_ACTION.NONE)
        {
            return SetAction6(new Action(ACTION_ID.ACTION_6, text, action));
        }

        public ControllerHelper SetAction6(Action action)
        {
            skin1.SetAction6(action);

            if (skin2 != null)
                skin2.SetAction6(action);

            return this;
        }

        public ControllerHelper SetAction7(string text = null, I2LocalizationConfig.GLOBAL_ACTION action = I2LocalizationConfig.GLOBAL_ACTION.NONE)
        {
            return SetAction7(new Action(ACTION_ID.ACTION_7, text, action));
        }

        public ControllerHelper SetAction7(Action action)
        {
            skin1.SetAction7(action);

            if (skin2 != null)
                skin2.SetAction7(action);

            return this;
        }

        public ControllerHelper SetAction8(string text = null, I2LocalizationConfig.GLOBAL_ACTION action = I2LocalizationConfig.GLOBAL_ACTION.NONE)
        {
            return SetAction8(new Action(ACTION_ID.ACTION_8, text, action));
        }

        public ControllerHelper SetAction8(Action action)
        {
            skin1.SetAction8(action);

            if (skin2 != null)
                skin2.SetAction8(action);

            return this;
        }
    }
}
