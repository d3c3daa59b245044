using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public static class TaskSaveNodeData
    {
        /// <summary>
        /// Every saveable gets the rotation save. Node savers also run their own save task.
        /// </summary>
        public static void Save(ISaveable saveable)
        {
            if (saveable == null)
                return;

            // A saveable that is not an INode gives null here, and Save then does nothing.
            new TaskSaveDataINode(saveable as INode).Save();

            if (saveable is INodeSaveable nodeSaveable)
            {
                ITaskSaveData task = nodeSaveable.GetSaveTask();
                // A node saver may return no task.
                task?.Save();
            }
        }
    }
}
