/*
 * Save game context that opens the controller helper with skin 1 but sets no action hints. It then
 * adds the selection saver for the chosen save entry.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextSaveGame : GameContext<GameContextSaveGame>
    {
        public GameContextSaveGame()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourControllerHelperOpen()
                .SetSkin(ControllerHelper.SKIN.SKIN_1);

            yield return new GameContextBehaviourSelectableSave();
        }
    }
}
