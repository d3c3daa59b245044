using System.Collections.Generic;
using Mechanicus.Dungeon.HUD;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Removes the radius markers of the given grid nodes, or every marker when no nodes are
    /// given, and completes at once.
    /// </summary>
    public class StepHUDGridRadiusNodeHide : Step
    {
        private readonly List<GridNode> gridNodes;

        public StepHUDGridRadiusNodeHide()
        {
        }

        public StepHUDGridRadiusNodeHide(IEnumerable<GridNode> gridNodes)
        {
            this.gridNodes = gridNodes != null ? new List<GridNode>(gridNodes) : new List<GridNode>();
        }

        public override void Start()
        {
            HUDGridRadius hud = HUDGridRadius.Get();
            if (hud == null)
            {
                return;
            }

            if (gridNodes == null)
            {
                hud.HideAll();
            }
            else
            {
                hud.Hide(gridNodes);
            }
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
