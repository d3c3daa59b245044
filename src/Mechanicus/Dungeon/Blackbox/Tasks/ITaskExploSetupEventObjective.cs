using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task that places the events of an objective (or of the mission's custom events) on the map
    /// while the expedition is set up. It is given the map and the mission before it runs, and
    /// tells afterwards whether the events could not all be placed.
    /// </summary>
    public interface ITaskExploSetupEventObjective : ITask
    {
        void SetMap(Map map);

        void SetMission(Mission mission);

        bool Fail();
    }
}
