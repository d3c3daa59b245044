using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Sets the battle room; null leaves the battle, after which BattleManager.InBattle is false.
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
            BattleManager.room = room;
        }

        public override string ToString()
        {
            return base.ToString() + " room: " + (room != null ? room.name : "null");
        }
    }
}
