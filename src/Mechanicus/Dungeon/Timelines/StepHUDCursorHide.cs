/*
 * Looks up the HUDCursor in Start and hides it if one is found; the step never waits beyond its
 * first update.
 */
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Hides the placement cursor, and completes at once.
    /// </summary>
    public class StepHUDCursorHide : Step
    {
        public StepHUDCursorHide() {}

        public override void Start()
        {
            HUDCursor hud = HUDCursor.Get();
            if (hud != null)
            {
                hud.Hide();
            }
        }

        public override bool Update(float deltaTime)
        {
            // Returning true ends the step on its first update.
            return true;
        }

        public override void End()
        {
        }
    }
}
