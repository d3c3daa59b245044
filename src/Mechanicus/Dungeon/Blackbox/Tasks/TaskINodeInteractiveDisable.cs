using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Switches an interactive node off, so it can no longer be run: a sarcophagus stops guarding
    /// its lord, a node whose data has an active flag gets it cleared, any other node has its
    /// object hidden. A platform is left as it is: it stops being active once it has come up.
    /// </summary>
    public class TaskINodeInteractiveDisable : TaskItem<INodeInteractive>, ITaskInstant
    {
        public TaskINodeInteractiveDisable(INodeInteractive nodeInteractive) : base(nodeInteractive)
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
                sarcophagus.SetActive(false);
                yield break;
            }

            if (ActionINodeControllableSetActive.SetDataActive(item, false))
            {
                yield break;
            }

            if (item.Get() != null)
            {
                AppendStep(new StepGameObjectHide(item.Get().gameObject));
            }
        }
    }
}
