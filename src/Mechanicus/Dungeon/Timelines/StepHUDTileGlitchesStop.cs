/*
 * Looks up HUDTileGlitches on the world HUD and calls StopGlitches with no node list when the step
 * starts. It finishes on the first Update.
 */
using UnityEngine;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepHUDTileGlitchesStop : Step
    {
        public StepHUDTileGlitchesStop()
        {

        }

        public override void Start()
        {
            HUDTileGlitches glitches = HUDManager.HUDWorld.GetHud<HUDTileGlitches>();
            glitches.StopGlitches();
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
            
        }
    }
}
