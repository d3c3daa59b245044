/*
 * Free exploration context whose only behaviour is the controller helper with skin 2. Slot 8 shows
 * moving the gamepad cursor with the left stick, slot 6 selecting a room with both shoulder
 * buttons, and slot 1 moving to the room with the first top-row action button.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextExplorationIdle : GameContext<GameContextExplorationIdle>
    {
        public GameContextExplorationIdle()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_2)
                .SetAction8(ScriptLocalization.DlcHeretek.ActionMoveGamepadCursor, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK)
                .SetAction6(ScriptLocalization.DlcHeretek.ActionSelectRoom, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1)
                .SetAction1(ScriptLocalization.DlcHeretek.ActionMoveToRoom, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_1);
        }
    }
}
