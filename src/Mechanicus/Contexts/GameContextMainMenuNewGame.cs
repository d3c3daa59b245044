/*
 * New game context that saves and restores the UI selection. It opens the controller helper with
 * skin 1: navigate on the left stick in slot 4, the new game label on the second top-row action in
 * slot 3, and close on cancel in slot 2.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextMainMenuNewGame : GameContext<GameContextMainMenuNewGame>
    {
        public GameContextMainMenuNewGame()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourSelectableSave();

            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_1)
                .SetAction4(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK)
                .SetAction3(ScriptLocalization.Game.MainMenuNewGame, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_2)
                .SetAction2(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
        }
    }
}
