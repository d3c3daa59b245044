// Stand-in for the input library's entry point (Rewired.ReInput): the input system is ready, and the players it serves.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        static readonly PlayerHelper playerHelper = new PlayerHelper();

        public static bool isReady
        {
            get { return true; }
        }

        public static PlayerHelper players
        {
            get { return playerHelper; }
        }

        public sealed class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            internal PlayerHelper()
            {
            }

            /// <summary>The player with this id; players are made the first time they are asked for.</summary>
            public Player GetPlayer(int playerId)
            {
                if (playerId < 0)
                    return null;
                if (!byId.TryGetValue(playerId, out Player player))
                {
                    player = new Player();
                    byId[playerId] = player;
                }
                return player;
            }
        }
    }
}
