/*
 * Intro context that adds no behaviours of its own: SetupBehaviours yields nothing.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;

namespace Mechanicus.Contexts
{
    public class GameContextIntro : GameContext<GameContextIntro>
    {
        public GameContextIntro()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield break;
        }
    }
}
