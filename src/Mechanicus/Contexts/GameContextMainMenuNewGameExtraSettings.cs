/*
 * Extra new game settings context that keeps the UI selection across disable and enable. It opens
 * the controller helper with skin 1: navigate on the left stick in slot 4, reset on the first
 * top-row action in slot 3, and validate in slot 2.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextMainMenuNewGameExtraSettings : GameContext<GameContextMainMenuNewGameExtraSettings>
    {
        public GameContextMainMenuNewGameExtraSettings()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourSelectableSave();

            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_1)
                .SetAction4(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK)
                .SetAction3(ScriptLocalization.DlcHeretek.Game_Difficulty_Settings_Reset, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_1)
                .SetAction2(ScriptLocalization.DlcHeretek.Game_Difficulty_Settings_Validate, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
        }
    }
}
