/*
 * Context that adds no behaviours of its own: SetupBehaviours yields nothing.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;

namespace Mechanicus.Contexts
{
    public class GameContextDungeonTutorial : GameContext<GameContextDungeonTutorial>
    {
        public GameContextDungeonTutorial()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield break;
        }
    }
}
