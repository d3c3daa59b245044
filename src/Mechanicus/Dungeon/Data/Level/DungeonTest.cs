using Mechanicus.Game;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Put next to the DungeonManager of the exploration scene to play a test expedition from the
    /// scene itself: a new game with the extra settings on the template's mission, or the save of
    /// a profile.
    /// </summary>
    [RequireComponent(typeof(DungeonManager))]
    public class DungeonTest : MonoBehaviour
    {
        public enum STATE
        {
            NEW_GAME,
            LOAD_GAME
        }

        public STATE state = STATE.NEW_GAME;

        /// <summary>
        /// The expedition played by a new game.
        /// </summary>
        public DungeonTemplate template;

        /// <summary>
        /// The options of the new game.
        /// </summary>
        public GameNewSaveState.Data extraSettings = GameNewSaveState.Data.Default;

        /// <summary>
        /// The profile loaded by LOAD_GAME.
        /// </summary>
        public int profileIndex;

        /// <summary>
        /// Sets up the mission of a new test game; a loaded game takes its own from the save.
        /// </summary>
        public void Apply()
        {
            if (this.state != STATE.NEW_GAME || this.template == null || this.template.mission == null)
            {
                return;
            }

            DungeonManager.mission = this.template.mission;
            DungeonManager.missionSeed = this.template.mission.overrideSeed ? this.template.mission.seed : Random.Range(int.MinValue, int.MaxValue);
        }
    }
}
