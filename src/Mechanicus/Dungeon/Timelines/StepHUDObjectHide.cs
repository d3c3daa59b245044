/*
 * Start looks up the HUDObject layer of the world HUD and hides the entry under the stored id;
 * Update then reports completion on its first call, and End has nothing to undo.
 */
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Removes the object placed in the world HUD under the id, and completes at once.
    /// </summary>
    public class StepHUDObjectHide : Step
    {
        private readonly object id;

        public StepHUDObjectHide(object id)
        {
            this.id = id;
        }

        public override void Start()
        {
            // Without a world HUD, or without a HUDObject in it, the step skips the hide but still
            // completes.
            if (HUDManager.HUDWorld == null)
            {
                return;
            }

            HUDObject hud = HUDManager.HUDWorld.GetHud<HUDObject>();
            if (hud != null)
            {
                hud.Hide(id);
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " id: " + id;
        }
    }
}
