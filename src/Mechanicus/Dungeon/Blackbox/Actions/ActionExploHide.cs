using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The exploration leaves the screen while a battle is played: the map with its rooms, events
    /// and squad markers, and the exploration camera.
    /// </summary>
    public class ActionExploHide : Action
    {
        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            if (DungeonManager.mapContainer != null)
            {
                AppendStep(new StepGameObjectHide(DungeonManager.mapContainer.gameObject));
            }

            if (DungeonManager.engine3D != null && DungeonManager.engine3D.containerCamera != null)
            {
                AppendStep(new StepGameObjectHide(DungeonManager.engine3D.containerCamera.gameObject));
            }
        }
    }
}
