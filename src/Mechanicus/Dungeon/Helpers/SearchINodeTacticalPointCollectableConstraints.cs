using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the nodes holding tactical points.
    /// </summary>
    public static class SearchINodeTacticalPointCollectableConstraints
    {
        /// <summary>
        /// In play and still holding points.
        /// </summary>
        public static bool CanBeCollected(INodeTacticalPointCollectable collectable)
        {
            return collectable != null
                && SearchAllConstraints.ActiveAlive(collectable)
                && collectable.GetTacticalPoint() > 0;
        }

        /// <summary>
        /// The points the hacker would take from the holder now: what the holder has, within
        /// what the hacker may still collect this turn and the room left in the cognition gauge.
        /// 0 when the hacker cannot collect.
        /// </summary>
        public static int GetTacticalPointCollectable(INodeHacker hacker, INodeTacticalPointCollectable collectable)
        {
            if (hacker == null || !hacker.CanCollect() || !CanBeCollected(collectable))
            {
                return 0;
            }

            int points = collectable.GetTacticalPoint();
            int leftThisTurn = Mathf.Max(0, hacker.GetMaxCollectPerTurn() - hacker.GetNbCollect());
            points = Mathf.Min(points, leftThisTurn);
            points = Mathf.Min(points, SearchNodePlayerConstraints.GetEmptyCognition());
            return Mathf.Max(0, points);
        }
    }
}
