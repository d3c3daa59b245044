using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Draws a line through the points, raised by offset, under an id until StepHUDLineHide with
    /// the same id; drawing under an id already shown replaces that line. With a node to follow,
    /// the line starts on the node and goes with it. Completes at once.
    /// </summary>
    public class StepHUDLineDraw : Step
    {
        private readonly object id;
        private readonly List<Vector3> points;
        private readonly Color color;
        private readonly float width;
        private readonly Vector3 offset;
        private readonly Material material;
        private readonly INode follow;

        public StepHUDLineDraw(object id, List<Vector3> points, Color color, float width, Vector3 offset, Material material, INode follow = null)
        {
            this.id = id;
            // The points are copied, so the caller may reuse its list.
            this.points = points != null ? new List<Vector3>(points) : new List<Vector3>();
            this.color = color;
            this.width = width;
            this.offset = offset;
            this.material = material;
            this.follow = follow;
        }

        public override void Start()
        {
            HUDLine hud = HUDLine.Get();
            if (hud != null)
            {
                hud.Draw(id, points, color, width, offset, material, follow);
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
            return base.ToString() + " id: " + id + " points: " + points.Count;
        }
    }
}
