using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The mission the expedition plays, a new one or the one of a save.
    /// </summary>
    public class ActionMissionSet : ActionItem<Mission>
    {
        public ActionMissionSet(Mission mission) : base(mission)
        {
        }

        public override void ManageGameEffects()
        {
            DungeonManager.mission = item;
        }

        public override void ManageSteps()
        {
        }
    }
}
