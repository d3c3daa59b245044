using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Switches an interactive node on: a sarcophagus becomes active again, a node whose data has
    /// an active flag gets it set, any other node has its object shown. A platform is active until
    /// it has come up, which this does not change.
    /// </summary>
    public class TaskINodeInteractiveEnable : TaskItem<INodeInteractive>, ITaskInstant
    {
        public TaskINodeInteractiveEnable(INodeInteractive nodeInteractive) : base(nodeInteractive)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null || item is EmergePlatform)
            {
                yield break;
            }

            NodeSarcophagus sarcophagus = item as NodeSarcophagus;
            if (sarcophagus != null)
            {
                sarcophagus.SetActive(true);
                yield break;
            }

            if (ActionINodeControllableSetActive.SetDataActive(item, true))
            {
                yield break;
            }

            if (item.Get() != null)
            {
                AppendStep(new StepGameObjectShow(item.Get().gameObject));
            }
        }
    }
}
