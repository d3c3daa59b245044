using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using UnityEngine;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Draws the aim line of an attack from start to end, kept with the given node until
    /// StepHUDINodeUnAimTarget, and completes at once. Without a material the enemy aim material
    /// of the HUD library is used.
    /// </summary>
    public class StepHUDINodeAimTarget : StepItem<INode>
    {
        private readonly Vector3 start;
        private readonly Vector3 end;
        private readonly float width;
        private readonly Material material;

        public StepHUDINodeAimTarget(INode node, Vector3 start, Vector3 end, float width = 1f, Material material = null) : base(node)
        {
            this.start = start;
            this.end = end;
            this.width = width;
            this.material = material;
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            if (hud == null)
            {
                return;
            }

            Material lineMaterial = material;
            if (lineMaterial == null)
            {
                HUDLibrary library = AssetLibrary.Get<HUDLibrary>();
                if (library != null)
                {
                    lineMaterial = library.matLineAimTarget;
                }
            }

            hud.AimTarget(start, end, width, lineMaterial);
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
            return base.ToString() + " from: " + start + " to: " + end;
        }
    }
}
