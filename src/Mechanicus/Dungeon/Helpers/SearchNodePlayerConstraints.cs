using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the players' sides: the Mechanicus cognition gauge, the initiative of the next
    /// battle and what the expedition has seen of the map.
    /// </summary>
    public static class SearchNodePlayerConstraints
    {
        /// <summary>
        /// Whether the player holds at least that many tactical points.
        /// </summary>
        public static bool HasTacticalPoint(this NodePlayer nodePlayer, int cost)
        {
            if (nodePlayer == null || nodePlayer.data == null)
            {
                return cost <= 0;
            }

            return nodePlayer.data.tacticalPoint >= cost;
        }

        /// <summary>
        /// Size of the Mechanicus cognition gauge; 0 without a save.
        /// </summary>
        public static int GetCognitionGaugeSize()
        {
            if (SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.tech == null)
            {
                return 0;
            }

            return SaveManager.Get().dataArk.tech.GetCognitionGaugeSize();
        }

        /// <summary>
        /// Cognition points the Mechanicus hold; 0 before their player exists.
        /// </summary>
        public static int GetCognition()
        {
            NodePlayer mechanicus = DungeonManager.GetMechanicus();
            if (mechanicus == null || mechanicus.data == null)
            {
                return 0;
            }

            return mechanicus.data.tacticalPoint;
        }

        /// <summary>
        /// Room left in the cognition gauge, e.g. 2 with 4 of 6 points.
        /// </summary>
        public static int GetEmptyCognition()
        {
            return Mathf.Max(0, GetCognitionGaugeSize() - GetCognition());
        }

        public static bool IsCognitionGaugeFull()
        {
            return GetCognition() >= GetCognitionGaugeSize();
        }

        public static bool IsCognitionGaugeEmpty()
        {
            return GetCognition() <= 0;
        }

        /// <summary>
        /// Who starts the next battle: 1 the Necrons, -1 the Mechanicus, 0 the usual order.
        /// </summary>
        public static int GetInitiative()
        {
            NodePlayer mechanicus = DungeonManager.GetMechanicus();
            if (mechanicus == null || mechanicus.data == null)
            {
                return 0;
            }

            return mechanicus.data.necronInitiativeInNextBattle;
        }

        /// <summary>
        /// Whether the player sees the events of the room: a room it visited, or one whose events
        /// were revealed.
        /// </summary>
        public static bool CanViewRoomEvents(NodePlayer nodePlayer, RoomTile roomTile)
        {
            if (roomTile == null)
            {
                return false;
            }

            if (roomTile.GetRoomTileData() != null && roomTile.GetRoomTileData().revealEvent)
            {
                return true;
            }

            if (roomTile.IsVisited())
            {
                return true;
            }

            return nodePlayer != null && nodePlayer.data != null && nodePlayer.data.visitedRooms != null
                && nodePlayer.data.visitedRooms.Contains(roomTile.GetPosition());
        }
    }
}
