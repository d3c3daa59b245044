using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskLoadDataNodeXenariteBoss : TaskLoadData<NodeXenariteBoss>
    {
        public TaskLoadDataNodeXenariteBoss(NodeXenariteBoss obj) : base(obj)
        {

        }

        /// <summary>
        /// A reviveable boss gets the reanimate parameter, plus the death state if it is dead. Any
        /// other boss gets its revivable renderer loaded instead.
        /// </summary>
        protected override IEnumerator Setup()
        {
            if (item.IsReviveable())
            {
                AppendStep(new StepINodeAnimateParameter(item, "Reanimate_State", 1));
                if (Helpers.SearchAllConstraints.Dead(item))
                {
                    AppendStep(new StepINodeAnimateStateFactory(item, Config.NodeConfig.TRIGGER.Hurt_Melee_Death, true));
                }
            }
            // This is the complement of the check above, so exactly one of the two branches runs.
            if (!item.IsReviveable())
            {
                AppendStep(new StepNodeRendererXenariteBossRevivableLoad(item.Node.nodeRenderer.Get<NodeRendererXenariteBossRevivable>()));
            }
            yield break;
        }
    }
}
