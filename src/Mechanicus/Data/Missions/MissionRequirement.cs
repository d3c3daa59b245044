using System;
using Mechanicus.Saves;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// A further condition for a mission to be offered, on top of the awakening and the required
    /// missions; every requirement of the mission must be met.
    /// </summary>
    [Serializable]
    public abstract class MissionRequirement
    {
        public abstract bool IsRequirementMet(Mission mission, SaveDataArkMechanicusStory story);
    }
}
