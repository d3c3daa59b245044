/*
 * Credits context that opens the controller helper with skin 1, showing only a navigate hint on
 * the left stick in slot 1. It also adds the selection saver, so the menu selection is restored.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextMainMenuCredits : GameContext<GameContextMainMenuCredits>
    {
        public GameContextMainMenuCredits()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_1)
                .SetAction1(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK);

            yield return new GameContextBehaviourSelectableSave();
        }
    }
}
