using System.Collections;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using ZenveVik.Interfaces.Triggers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Readies an object just put in the scene (a room, a unit, an event, a pointer), with its
    /// children, inactive ones included: the data components hand their data to their nodes, then
    /// every component is prepared, then initialized, and the nodes are listed by the searches of
    /// the game. Each pass ends on every component before the next one starts, so initializing
    /// may rely on what any component prepared.
    /// </summary>
    public class TaskObjectInitialize : TaskItem<GameObject>, ITaskInstant
    {
        public TaskObjectInitialize(GameObject gameObject) : base(gameObject)
        {
        }

        /// <summary>
        /// The object that holds the component.
        /// </summary>
        public TaskObjectInitialize(Component component) : base(component != null ? component.gameObject : null)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            foreach (ISetupable setupable in item.GetComponentsInChildren<ISetupable>(true))
            {
                setupable.Setup();
            }

            foreach (IPreparable preparable in item.GetComponentsInChildren<IPreparable>(true))
            {
                preparable.Prepare();
            }

            foreach (IInitializable initializable in item.GetComponentsInChildren<IInitializable>(true))
            {
                initializable.Initialize();
            }

            foreach (INode node in item.GetComponentsInChildren<INode>(true))
            {
                node.RefreshSearch();
            }
        }
    }
}
