/*
 * Sets a named float parameter to a fixed value on the Animator of each 3D model renderer of a
 * node. All the work happens in Start, and the step completes on the first Update; ToString
 * appends the parameter name for debug output.
 */
using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;
using Mechanicus.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Config;
using ZenveVik.Utils;
namespace Mechanicus.Dungeon.Timelines
{
    public class StepINodeAnimateParameter : StepItem<INode>
    {
        readonly string parameter;
        readonly float value;

        public StepINodeAnimateParameter(INode node, string parameter, float value) : base(node)
        {
            this.parameter = parameter;
            this.value = value;
        }

        public override void Start()
        {
            List<NodeRenderer3DModel> nodeRenderer3DModels = item.Get().nodeRenderer.Gets<NodeRenderer3DModel>();
            foreach (NodeRenderer3DModel nodeRenderer3DModel in nodeRenderer3DModels)
            {
                // Models whose animator lacks the parameter are skipped rather than letting Unity
                // warn about a missing parameter. A node whose rigs differ in which parameters
                // they have still gets the value on those that have it.
                if (nodeRenderer3DModel.Animator.HasParameter(parameter))
                {
                    nodeRenderer3DModel.Animator.SetFloat(parameter, value);
                }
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
            return base.ToString() + " Parameter: " + parameter;
        }

    }
}
