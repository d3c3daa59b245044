/*
 * Context that declares only a constructor and does not override SetupBehaviours.
 */
using ZenveVik.GameSystems.Contexts;

namespace Mechanicus.Contexts
{
    public class GameContextSplashscreen : GameContext<GameContextSplashscreen>
    {
        public GameContextSplashscreen()
        {
        }
    }
}
