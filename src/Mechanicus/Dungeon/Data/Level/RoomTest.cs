using Mechanicus.Game;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Put on a battle room to play it on its own: a new game with the extra settings launches
    /// the battle on the chosen layout at the given awakening, or the save of a profile is loaded.
    /// The room becomes the battle room as soon as it wakes.
    /// </summary>
    [RequireComponent(typeof(Room))]
    public class RoomTest : MonoBehaviour
    {
        public enum STATE
        {
            NEW_GAME,
            LOAD_GAME
        }

        [SerializeField]
        private STATE state = STATE.NEW_GAME;

        /// <summary>
        /// The layout the battle is played on.
        /// </summary>
        public RoomTemplateData.TEMPLATE template = RoomTemplateData.TEMPLATE.TEMPLATE_1;

        /// <summary>
        /// Awakening value the test starts at.
        /// </summary>
        public int awakeLevel;

        /// <summary>
        /// The options of the new game.
        /// </summary>
        public GameNewSaveState.Data extraSettings = GameNewSaveState.Data.Default;

        /// <summary>
        /// When off, the battle dialogs of the new game are disabled.
        /// </summary>
        public bool enableBattleDialog = true;

        /// <summary>
        /// Mechanicus skills spend no uses, equipment or tactical points, so a unit can act
        /// forever.
        /// </summary>
        public bool infiniteTurn;

        /// <summary>
        /// The profile loaded by LOAD_GAME.
        /// </summary>
        public int profileIndex;

        public STATE GetState()
        {
            return this.state;
        }

        private void Awake()
        {
            if (!enabled)
            {
                return;
            }

            Room room = GetComponent<Room>();
            DungeonManager.testMod = DungeonManager.TEST_MOD.ROOM;
            BattleManager.room = room;
            if (room != null && this.state == STATE.NEW_GAME)
            {
                room.SetTemplate(this.template);
            }
        }
    }
}
