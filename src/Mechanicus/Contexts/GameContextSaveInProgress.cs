/*
 * Context shown while saving that adds no behaviours of its own: SetupBehaviours yields nothing.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;

namespace Mechanicus.Contexts
{
    public class GameContextSaveInProgress : GameContext<GameContextSaveInProgress>
    {
        public GameContextSaveInProgress()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield break;
        }
    }
}
