using Mechanicus.Dungeon.HUD;
using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the placement cursor: a preview of the unit of the given renderer on position, turned
    /// toward lookAt, sized and tinted; showing it again moves it. Completes at once.
    /// </summary>
    public class StepHUDCursorShow : Step
    {
        private readonly Vector3 position;
        private readonly NodeRenderer3D nodeRenderer;
        private readonly Vector3 lookAt;
        private readonly Vector3 centerOffset;
        private readonly float size;
        private readonly Color color;

        public StepHUDCursorShow(Vector3 position, NodeRenderer3D nodeRenderer, Vector3 lookAt, Vector3 centerOffset, float size, Color color)
        {
            this.position = position;
            this.nodeRenderer = nodeRenderer;
            this.lookAt = lookAt;
            this.centerOffset = centerOffset;
            this.size = size;
            this.color = color;
        }

        public override void Start()
        {
            HUDCursor hud = HUDCursor.Get();
            if (hud != null)
            {
                hud.Show(position, nodeRenderer, lookAt, centerOffset, size, color);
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
            return base.ToString() + " position: " + position;
        }
    }
}
