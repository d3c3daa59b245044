/*
 * Dungeon pause menu context that opens the controller helper with skin 1. It shows confirm on
 * submit in slot 1 and navigate on the left stick in slot 2. Unlike several other menus here, it
 * yields no selection-saving behaviour.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextDungeonPauseMenu : GameContext<GameContextDungeonPauseMenu>
    {
        public GameContextDungeonPauseMenu()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_1)
                .SetAction1(ScriptLocalization.DlcHeretek.ActionConfirm , I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT)
                .SetAction2(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK)
                ;
        }
    }
}
