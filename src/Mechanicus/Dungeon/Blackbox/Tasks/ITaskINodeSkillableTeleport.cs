using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Execute task of a skill that moves its node to a chosen point.
    /// </summary>
    public interface ITaskINodeSkillableTeleport : ITaskNodeSkillable
    {
        void SetDestination(Vector3 destination);
    }
}
