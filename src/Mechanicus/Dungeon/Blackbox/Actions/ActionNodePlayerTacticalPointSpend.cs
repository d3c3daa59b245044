using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A side spends cognition points (never going below 0), as a skill's cost or the deployment
    /// of its units. The counter of the side is updated and, when asked, the cognition effect
    /// plays on the unit that spent them.
    /// </summary>
    public class ActionNodePlayerTacticalPointSpend : ActionItem<NodePlayer>
    {
        private readonly INodeSkillable nodeSkillable;
        private readonly int tacticalPoint;
        private readonly bool displayVfx;

        public ActionNodePlayerTacticalPointSpend(NodePlayer nodePlayer, INodeSkillable nodeSkillable, int tacticalPoint, bool displayVfx) : base(nodePlayer)
        {
            this.nodeSkillable = nodeSkillable;
            this.tacticalPoint = tacticalPoint;
            this.displayVfx = displayVfx;
        }

        public override void ManageGameEffects()
        {
            if (item == null || item.data == null)
            {
                return;
            }

            item.data.tacticalPoint = Mathf.Max(0, item.data.tacticalPoint - tacticalPoint);
        }

        public override void ManageSteps()
        {
            if (item == null)
            {
                return;
            }

            if (displayVfx && nodeSkillable != null && nodeSkillable.Get() != null)
            {
                VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
                if (library != null && library.cognitionUse != null)
                {
                    AppendStep(new StepVFXPlay<VFX>(library.cognitionUse, nodeSkillable.GetCenterPosition()));
                }
            }

            AppendStep(new StepUICognitionPointsUpdate(item));
        }

        public override string ToString()
        {
            return base.ToString() + " points: " + tacticalPoint + " by: " + nodeSkillable;
        }
    }
}
