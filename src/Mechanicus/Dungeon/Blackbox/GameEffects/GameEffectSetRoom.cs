using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Sets the battle room; null leaves the battle, after which BattleManager.InBattle is false.
    /// The room of an expansion mission stays: its scene is kept loaded from one battle to the
    /// next, the mission goes on in it after a battle, and leaving the dungeon unloads it.
    /// </summary>
    public class GameEffectSetRoom : GameEffect
    {
        private readonly Room room;

        public GameEffectSetRoom(Room room)
        {
            this.room = room;
        }

        public override void Apply()
        {
            if (room == null && DungeonManager.mission != null && DungeonManager.mission.IsMissionDlcHeretek())
            {
                return;
            }

            BattleManager.room = room;
        }

        public override string ToString()
        {
            return base.ToString() + " room: " + (room != null ? room.name : "null");
        }
    }
}
