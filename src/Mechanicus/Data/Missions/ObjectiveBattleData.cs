using System;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// Saved progress of a battle objective, matched back to it by battleObjectiveGuid.
    /// </summary>
    [Serializable]
    public class ObjectiveBattleData
    {
        public Guid battleObjectiveGuid;
        public Objective.STATE state = Objective.STATE.IN_PROGRESS;
        /// <summary>
        /// Count the objective keeps, such as the turns survived or the targets destroyed.
        /// </summary>
        public int progress;

        public ObjectiveBattleData()
        {
        }

        public ObjectiveBattleData(Guid battleObjectiveGuid)
        {
            this.battleObjectiveGuid = battleObjectiveGuid;
        }
    }
}
