/*
 * Window shown at the end of a permadeath run. It adds the permadeath game context layer before
 * opening and removes that layer after closing. Setup must supply the window manager before
 * Validate is called, because Validate raises OnClosed and then asks that manager to close the
 * window.
 */
using System;
using System.Collections;
using ZenveVik.GameSystems.Contexts;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.ArkMechanicus;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using DG.Tweening;
using Mechanicus.UI.Window;


namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechPermadeathEndWindow : UIWindow
    {
        private UIWindowManager windowManager;

        public event Action OnClosed;

        public void Setup(UIWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public void Validate()
        {
            if (OnClosed != null)
            {
                OnClosed();
            }

            windowManager.Close();
        }

        protected override void BeforeOpen()
        {
            GameContextSystem.AddLayer(GameContext<GameContextArkPermadeath>.Instance);
        }

        protected override void AfterOpen()
        {
        }

        protected override IEnumerator BeforeClose()
        {
            yield break;
        }

        protected override void AfterClose()
        {
            GameContextSystem.RemoveLayer(GameContext<GameContextArkPermadeath>.Instance);
            // Resets action slot 1 to no callback with the NONE action, after the context layer is
            // removed.
            ControllerManager.ControllerHelper.SetAction1(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);

        }
    }
}
