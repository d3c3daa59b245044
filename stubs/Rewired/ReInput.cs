// Stand-in for the input library's entry point (Rewired.ReInput): whether the input system is ready and the players it
// serves. A test or the Player program drives the players' action states (see Player).
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        static bool ready = true;
        static readonly PlayerHelper playerHelper = new PlayerHelper();

        public static bool isReady
        {
            get { return ready; }
        }

        /// <summary>Makes the input system (not) ready, as while it starts up or after it shuts down.</summary>
        public static void SetReady(bool value)
        {
            ready = value;
        }

        public static PlayerHelper players
        {
            get { return playerHelper; }
        }

        /// <summary>Forgets every player and its state, and makes the system ready again.</summary>
        public static void Reset()
        {
            playerHelper.Clear();
            ready = true;
        }

        public sealed class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            internal PlayerHelper()
            {
            }

            public int playerCount
            {
                get { return byId.Count; }
            }

            /// <summary>The player with this id; players are made the first time they are asked for.</summary>
            public Player GetPlayer(int playerId)
            {
                if (playerId < 0)
                    return null;
                if (!byId.TryGetValue(playerId, out Player player))
                {
                    player = new Player(playerId, "Player" + playerId);
                    byId[playerId] = player;
                }
                return player;
            }

            public Player GetPlayer(string name)
            {
                foreach (Player player in byId.Values)
                    if (player.name == name)
                        return player;
                return null;
            }

            public IList<Player> AllPlayers
            {
                get { return new List<Player>(byId.Values); }
            }

            internal void Clear()
            {
                byId.Clear();
            }
        }
    }
}
