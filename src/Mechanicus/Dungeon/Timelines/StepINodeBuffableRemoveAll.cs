/*
 * Clears every buff from the HUDBuff display on a buffable node's HUD by calling RemoveAll when
 * the step starts, and finishes on the first Update.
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
    public class StepINodeBuffableRemoveAll : StepINodeBuffable
    {
        public StepINodeBuffableRemoveAll(INodeBuffable nodeBuffable) : base(nodeBuffable)
        {
        }

        public override void Start()
        {
            HUDBuff hudBuff = nodeBuffable.Get().Hud.GetHud<HUDBuff>();
            // When the HUD has no HUDBuff, nothing is cleared and the step still completes.
            if (hudBuff == null)
            {
                return;
            }

            nodeBuffable.Get().Hud.GetHud<HUDBuff>().RemoveAll();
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
