/*
 * Info context that opens the controller helper with skin 1 and a single validate hint on submit
 * in slot 1. No selection-saving behaviour is attached.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextInfo : GameContext<GameContextInfo>
    {
        public GameContextInfo()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_1)
                .SetAction1(ScriptLocalization.UI.BtnValidate , I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
        }
    }
}
