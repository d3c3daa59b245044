/*
 * Writes local Euler angles onto a node's pivot in one go when the step starts, with no tween, and
 * completes on the first Update. Unlike StepINodeRotate, it sets local rather than world angles.
 */
using UnityEngine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;
using DG.Tweening;
namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeSetLocalRotation : StepItem<INode>
    {
        Vector3 eulerAngles;
   


        public StepINodeSetLocalRotation(INode node, Vector3 eulerAngles) : base(node)
        {
            this.eulerAngles = eulerAngles;
        }

        public override void Start()
        {
            item.GetPivot().transform.localEulerAngles = eulerAngles;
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
