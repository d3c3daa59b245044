/*
 * Context that adds no behaviours of its own: its SetupBehaviours ends without yielding any.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;

namespace Mechanicus.Contexts
{
    public class GameContextExplorationDlcHeretek : GameContext<GameContextExplorationDlcHeretek>
    {
        public GameContextExplorationDlcHeretek()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield break;
        }
    }
}
