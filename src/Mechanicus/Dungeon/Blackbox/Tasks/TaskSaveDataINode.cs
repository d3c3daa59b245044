using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSaveDataINode : TaskSaveData<INode>
    {
        public TaskSaveDataINode(INode obj) : base(obj)
        {

        }

        /// <summary>
        /// Stores the pivot's local rotation into the node's data so it can be restored on load.
        /// </summary>
        protected override void Setup()
        {
            item.Get().data.localEulerRotation = item.GetPivot().localEulerAngles;
        }
    }
}
