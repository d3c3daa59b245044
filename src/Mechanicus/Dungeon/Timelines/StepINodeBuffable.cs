/*
 * Serves as a base for timeline steps that act on a buffable node and stores that node for
 * subclasses. The constructor is protected, so only subclasses create it, and on its own it does
 * nothing and finishes on the first Update.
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
    public class StepINodeBuffable : Step
    {
        protected readonly INodeBuffable nodeBuffable;

        protected StepINodeBuffable(INodeBuffable nodeBuffable)
        {
            this.nodeBuffable = nodeBuffable;
        }

        public override void Start()
        {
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
