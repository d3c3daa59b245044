/*
 * Shows the credits window. Opening pushes the main-menu credits context layer, and the start of
 * closing removes it. While the window is active, the vertical left stick scrolls the scrollbar
 * every frame. Closing is driven through the onClose callback given to Setup.
 */
using System.Collections;
using ZenveVik.GameSystems;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Rewired;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
    /// <summary>
    /// Credits window.
    /// </summary>
    public class UIWindowCredits : UIWindow
    {
        UIWindowManager windowManager;
        System.Action onClose;

        [SerializeField] Scrollbar scrollbar;

        public void Setup( UIWindowManager windowManager, System.Action onClose )
        {
            this.windowManager = windowManager;
            this.onClose = onClose;
        }

        protected override void BeforeOpen()
        {
            GameContextSystem.AddLayer( GameContext<GameContextMainMenuCredits>.Instance, GameContextSystem.INDEX.MAIN );
        }

        protected override void AfterOpen()
        {
        }
        protected override IEnumerator BeforeClose()
        {
            GameContextSystem.RemoveLayer( GameContext<GameContextMainMenuCredits>.Instance );

            yield break;
        }

        protected override void AfterClose()
        {
        }

        void Update()
        {
            Player player = ControllerManager.Player;
            // Skips the frame while no Rewired player is available.
            if( player == null ) return;

            // The axis is divided by 500 on each frame. A full deflection of 1 moves the value by
            // 0.002 per frame, or 0.12 per second at 60 frames per second. Scrollbar keeps its
            // value within 0 to 1.
            float axis = player.GetAxis( ControllerManager.GetActionId( ControllerManager.CONTROLLER_MAPPING.LEFT_STICK_VERTICAL ) );
            scrollbar.value += axis / 500;
        }

        public void BtnClose()
        {
            if( onClose != null )
                onClose();
        }
    }
}
