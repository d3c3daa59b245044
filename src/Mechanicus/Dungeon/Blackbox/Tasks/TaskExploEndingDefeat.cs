/*
 * Stops the music with StopMusic(3f), cleans the dungeon, reports a "defeat_default" game over to
 * platform analytics and queues the loading step for the defeat ending. It yields nothing, so it
 * finishes in a single pass.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Platform;
using ZenveVik.Utils.Fmod;
using Mechanicus.Config;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploEndingDefeat : Task
    {
        public TaskExploEndingDefeat()
        {
        }

        public override IEnumerator Execute()
        {
            FmodConfig.StopMusic(3f);
            DungeonManager.Clean();
            Platform.Get().AnalyticsGameOver("defeat_default");
            AppendStep(new StepUILoadingGoToEndingDefeat());
            yield break;
        }
    }
}
