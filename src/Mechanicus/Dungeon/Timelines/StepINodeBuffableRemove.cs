/*
 * Removes one buff from the HUDBuff display on a buffable node's HUD when the step starts, and
 * finishes on the first Update.
 */
using ZenveVik.Engine3D;
using ZenveVik.Utils.StateMachine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeBuffableRemove : StepINodeBuffable
    {
        readonly Buff buff;

        public StepINodeBuffableRemove(INodeBuffable nodeBuffable, Buff buff) : base(nodeBuffable)
        {
            this.buff = buff;
        }

        public override void Start()
        {
            HUDBuff hudBuff = nodeBuffable.Get().Hud.GetHud<HUDBuff>();
            // A HUD without a HUDBuff makes the step a no-op instead of a null-reference failure.
            if (hudBuff == null)
            {
                return;
            }

            nodeBuffable.Get().Hud.GetHud<HUDBuff>().Remove(buff);     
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
