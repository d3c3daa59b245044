using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The moment the blow lands: the unit's layer waits for the hit event the attacker relays to
    /// it (none for a hit without attack, as a burn), then a unit with blood bleeds where it was
    /// hit.
    /// </summary>
    public class ActionINodeDestroyableHurtBegin : ActionItem<INodeDestroyable>
    {
        private readonly IHitInfo hitInfo;
        private readonly NodeConfig.EVENT eventNameHitStart;

        public ActionINodeDestroyableHurtBegin(INodeDestroyable nodeDestroyable, IHitInfo hitInfo, NodeConfig.EVENT eventNameHitStart) : base(nodeDestroyable)
        {
            this.hitInfo = hitInfo;
            this.eventNameHitStart = eventNameHitStart;
        }

        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            if (eventNameHitStart != NodeConfig.EVENT.None)
            {
                AppendStep(new StepWaitForNodeEvent(item.Get(), eventNameHitStart));
            }

            if (hitInfo == null || !hitInfo.HasHit() || !item.HasBlood())
            {
                return;
            }

            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
            if (library == null || library.bloodDamage == null)
            {
                return;
            }

            TargetDestroyableInfo info = hitInfo.GetInfo();
            AppendStep(new StepVFXPlay<VFX>(library.bloodDamage, info != null ? info.GetTargetPoint() : item.GetCenterPosition()));
        }

        public override string ToString()
        {
            return base.ToString() + " event: " + eventNameHitStart;
        }
    }
}
