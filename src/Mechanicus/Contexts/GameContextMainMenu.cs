/*
 * Main menu context whose only behaviour saves the UI selection on disable and restores it on
 * enable.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using I2.Loc;

namespace Mechanicus.Contexts
{
    public class GameContextMainMenu : GameContext<GameContextMainMenu>
    {
        public GameContextMainMenu()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourSelectableSave();
        }
    }
}
