using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// How a search looks for targets: the area around its origin, the values applied to what it
    /// finds, how far obstacles block the view, and which sides it may pick.
    /// </summary>
    public interface ITargetResearcher
    {
        AreaRange GetAreaRange();

        /// <summary>
        /// Amounts applied to each target found, in order; empty when the search only finds.
        /// </summary>
        List<SkillBehaviourTargetInfoValue> GetValues();

        /// <summary>
        /// Obstacles of this level or higher block the line of sight; 0 lets every obstacle
        /// block, and a level above every obstacle lets the search see through all of them.
        /// </summary>
        int GetFovLevel();

        /// <summary>
        /// Whether a target of the given relation to the searcher (same side, hostile...) can be
        /// picked.
        /// </summary>
        bool IsRelationValid(Faction.RELATION_TYPE relation);
    }
}
