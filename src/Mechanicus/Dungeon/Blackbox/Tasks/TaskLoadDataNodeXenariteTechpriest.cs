using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskLoadDataNodeXenariteTechpriest : TaskLoadData<NodeXenariteTechpriest>
    {
        public TaskLoadDataNodeXenariteTechpriest(NodeXenariteTechpriest obj) : base(obj)
        {

        }

        /// <summary>
        /// The model and renderer points are refreshed at once, before any animation step is queued
        /// on the timeline.
        /// </summary>
        protected override IEnumerator Setup()
        {
            item.RefreshModel();
            item.Node.nodeRenderer.RefreshPoints();

            // Only a reviveable techpriest gets load steps. A non-reviveable one gets none.
            if (item.IsReviveable())
            {
                AppendStep(new StepINodeAnimateParameter(item, "Reanimate_State", 1));
                if (Helpers.SearchAllConstraints.Dead(item))
                {
                    AppendStep(new StepINodeAnimateStateFactory(item, Config.NodeConfig.TRIGGER.Hurt_Melee_Death, true));
                }
            }
            yield break;
        }
    }
}
