using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.HUD;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Lays a radius marker on each of the grid nodes, such as the reach of a skill, and hands
    /// each marker to setup (for example to colour it). Completes at once.
    /// </summary>
    public class StepHUDGridRadiusNodeShow : Step
    {
        private readonly List<GridNode> gridNodes;
        private readonly Action<HUDRadiusNode> setup;

        public StepHUDGridRadiusNodeShow(IEnumerable<GridNode> gridNodes, Action<HUDRadiusNode> setup = null)
        {
            // The nodes are copied, so a search refreshed later does not change what this step
            // shows.
            this.gridNodes = gridNodes != null ? new List<GridNode>(gridNodes) : new List<GridNode>();
            this.setup = setup;
        }

        public override void Start()
        {
            HUDGridRadius hud = HUDGridRadius.Get();
            if (hud != null)
            {
                hud.Show(gridNodes, setup);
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
            return base.ToString() + " nodes: " + gridNodes.Count;
        }
    }
}
