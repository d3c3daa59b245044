/*
 * Looks up HUDTileGlitches on the world HUD and starts glitch effects on the given grid nodes,
 * then finishes on the first Update. The list is held by reference, so changes made to it before
 * Start runs are seen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepHUDTileGlitchesStart : Step
    {
        readonly IList<GridNode> gridNodes;

        public StepHUDTileGlitchesStart(IList<GridNode> gridNodes)
        {
            this.gridNodes = gridNodes;
        }

        public override void Start()
        {
            HUDTileGlitches glitches = HUDManager.HUDWorld.GetHud<HUDTileGlitches>();
            glitches.StartGlitches(gridNodes);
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
