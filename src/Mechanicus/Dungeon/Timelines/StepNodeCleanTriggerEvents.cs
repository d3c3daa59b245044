/*
 * Tells a dungeon Node to clean its trigger events when the step starts, and completes on the
 * first Update. It takes the concrete Mechanicus.Dungeon.Entities.Node rather than the INode
 * interface that the other node steps use.
 */
using UnityEngine;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepNodeCleanTriggerEvents : StepItem<Mechanicus.Dungeon.Entities.Node>
    {
        public StepNodeCleanTriggerEvents(Mechanicus.Dungeon.Entities.Node node) : base(node)
        {
        }

        public override void Start()
        {
            item.CleanTriggerEvents();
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
