using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Marks the mission intro as seen by the player, so going back to the start room does not
    /// play it again.
    /// </summary>
    public class GameEffectNodePlayerMissionIntroSeen : GameEffect
    {
        private readonly NodePlayer nodePlayer;

        public GameEffectNodePlayerMissionIntroSeen(NodePlayer nodePlayer)
        {
            this.nodePlayer = nodePlayer;
        }

        public override void Apply()
        {
            if (nodePlayer == null || nodePlayer.data == null)
            {
                return;
            }

            nodePlayer.data.missionIntroSeen = true;
        }
    }
}
