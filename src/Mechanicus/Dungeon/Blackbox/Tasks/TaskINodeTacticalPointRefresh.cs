using System.Collections;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Shows whether a holder of cognition points can still be extracted from: the collect marker
    /// stands on it while it holds points and is in play, and goes once it is emptied.
    /// </summary>
    public class TaskINodeTacticalPointRefresh : TaskItem<INodeTacticalPointCollectable>, ITaskInstant
    {
        public TaskINodeTacticalPointRefresh(INodeTacticalPointCollectable collectable) : base(collectable)
        {
        }

        /// <summary>
        /// Id of the collect marker of the holder in the world HUD.
        /// </summary>
        public static string GetMarkerId(INodeTacticalPointCollectable collectable)
        {
            return "TacticalPointCollect" + collectable.GetHashCode();
        }

        public override IEnumerator Execute()
        {
            if (item == null || item.Get() == null)
            {
                yield break;
            }

            string id = GetMarkerId(item);
            AppendStep(new StepHUDObjectHide(id));

            if (!SearchINodeTacticalPointCollectableConstraints.CanBeCollected(item))
            {
                yield break;
            }

            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
            if (library == null || library.highlightGridNodeCollect == null)
            {
                yield break;
            }

            Vector3 position = item.Position;
            AppendStep(new StepHUDObjectShow(id, library.highlightGridNodeCollect.gameObject, position, position, Vector3.one * item.GetSize()));
        }
    }
}
