/*
 * Difficulty settings context that keeps the UI selection across disable and enable. It opens the
 * controller helper with skin 1, showing navigate on the left stick in slot 4 and the validate
 * label in slot 2.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextDifficultySettings : GameContext<GameContextDifficultySettings>
    {
        public GameContextDifficultySettings()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourSelectableSave();

            // The validate label is bound to the cancel input, so the cancel button is the one
            // presented as confirming these settings.
            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_1)
                .SetAction4(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK)
                .SetAction2(ScriptLocalization.DlcHeretek.Game_Difficulty_Settings_Validate, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
        }
    }
}
