using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Level.Battles;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Runs after a DLC Heretek battle: swaps to the cinematic camera, hides the room, then hands
    /// off to the victory or defeat task.
    /// </summary>
    public class TaskDlcHeretekStartFromBattle : Task
    {
        private BattleData battleData;
        
        public TaskDlcHeretekStartFromBattle(BattleData battleData)
        {
            this.battleData = battleData;
        }

        public override IEnumerator Execute()
        {
            // Wait for the timeline to be finished
            yield return WaitUntilTimelineEmpty.Default;

            //Desactive exploration rover and rover camera
            AddAction(new ActionExploHide());

            // Only the exploration camera is turned off here; the rover itself is hidden by the
            // queued ActionExploHide.
            DungeonManager.engine3D.containerCamera.gameObject.SetActive(false);

            //Desactive battle rover and battle camera
            BattleManager.engine3D.containerCamera.gameObject.SetActive(false);

            //Active battle camera delmak
            BattleManager.room.dlcHeretekCinematicCamera.gameObject.SetActive(true);

            //Hide room
            foreach(var roomTemplate in BattleManager.room.GetComponentsInChildren<RoomTemplate>(true))
            {
                roomTemplate.gameObject.SetActive(false);
            }

            // Exploration is reshown at the battle room's position with its view disabled, so the
            // cinematic camera stays the only active view.
            AddAction(new ActionExploShow(true, BattleManager.room.transform.position).SetShowExploration(false));
            AppendStep(new StepUIContainerCommunHide());
            AppendStep(new StepUILoadingHide(2f));

            //Wait for the timeline to be finished
            yield return WaitUntilTimelineEmpty.Default;

            //Black and white shader for delmak cinematic camera
            AppendStep(new StepShaderGlobalFloat("CinematicMode", 1f));

            //Start music
            AssetLibrary.Get<SoundLibrary>().StartExploMusic();

            // Any state other than DEFEAT, not only a win, takes the victory path.
            if (battleData.state == BattleManager.STATE.DEFEAT)
            {
                yield return Defeat();
            }
            else
            {
                yield return Victory();
            }
        }

        /// <summary>
        /// CinematicMode is reset only after the defeat task returns, so the black and white look
        /// lasts through its whole flow.
        /// </summary>
        IEnumerator Defeat()
        {
            yield return Execute(new TaskDlcHeretekDefeat());

            //Reset black and white shader for delmak cinematic camera
            AppendStep(new StepShaderGlobalFloat("CinematicMode", 0f));
        }
        
        IEnumerator Victory()
        {
            yield return Execute(new TaskDlcHeretekVictory());

            //Reset black and white shader for delmak cinematic camera
            AppendStep(new StepShaderGlobalFloat("CinematicMode", 0f));
        }
    }
}
