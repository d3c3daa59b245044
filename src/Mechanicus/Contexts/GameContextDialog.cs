/*
 * Dialog context that saves and restores the UI selection and attaches a music-volume behaviour
 * built with 0.28.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;

namespace Mechanicus.Contexts
{
    public class GameContextDialog : GameContext<GameContextDialog>
    {
        public GameContextDialog()
        {
        }

        protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield return new GameContextBehaviourSelectableSave();
            yield return new GameContextBehaviourFmodUpdateMusicVolume(0.28f);
        }
    }
}
