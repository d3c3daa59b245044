/*
 * Settings context that opens the controller helper with skin 1. Confirm uses the first top-row
 * action in slot 7 and close uses cancel in slot 8. It adds no selection-saving behaviour.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextSettings : GameContext<GameContextSettings>
    {
        public GameContextSettings()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_1)
                .SetAction7(ScriptLocalization.DlcHeretek.ActionConfirm , I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_1)
                .SetAction8(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
        }
    }
}
