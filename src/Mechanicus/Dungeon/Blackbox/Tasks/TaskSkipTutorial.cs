using ZenveVik.Platform;
using Mechanicus.Saves;
using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkipTutorial : Task
    {
        public TaskSkipTutorial() : base()
        {

        }

        /// <summary>
        /// The tutorial is marked as skipped and the deployment reset before leaving. The mission
        /// is reported as FAILED.
        /// </summary>
        public override IEnumerator Execute()
        {
            Platform.Get().AnalyticsTutorialSkip("tutorial_1");
            SaveManager.Get().dataArk.SkipTutorial();
            SaveManager.Get().dataArk.currentDeployment.Reset();
            yield return Execute(new TaskExploGoToArkMechanicus(Mechanicus.Data.Missions.MissionData.MISSION_STATE.FAILED, true));
        }
    }
}
