using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Shows an area trigger as its state says: a ground trap looks armed or disarmed, and an
    /// armed area shown to the player marks each of its cells, wherever the trigger now stands.
    /// </summary>
    public class TaskIAreaTriggerInit : TaskItem<IAreaTrigger>, ITaskInstant
    {
        public TaskIAreaTriggerInit(IAreaTrigger areaTrigger) : base(areaTrigger)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null || item.GetGameObject() == null)
            {
                yield break;
            }

            AreaTriggerGroundTrap groundTrap = item as AreaTriggerGroundTrap;
            if (groundTrap != null)
            {
                if (groundTrap.IsActive())
                {
                    AppendStep(new StepAreaTriggerGroundTrapActivate(groundTrap));
                }
                else
                {
                    AppendStep(new StepAreaTriggerGroundTrapDeactivate(groundTrap));
                }
            }

            if (!item.IsShown() || !item.IsActive())
            {
                yield break;
            }

            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
            if (library == null || library.necronArea == null)
            {
                yield break;
            }

            Transform parent = item.GetGameObject().transform;
            foreach (Vector3 position in GetCellPositions())
            {
                AppendStep(new StepVFXPlay<VFX>(library.necronArea, position).SetParent(parent));
            }
        }

        /// <summary>
        /// The centres of the cells of the area on the battle grid; a coordinate off the grid is
        /// kept as it is.
        /// </summary>
        private List<Vector3> GetCellPositions()
        {
            List<Vector3> positions = new List<Vector3>();
            GridRoom grid = BattleManager.GridManager != null ? BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1) : null;
            IEnumerable<Vector3> coordinates = item.GetGridNodeCoordinates();
            if (coordinates == null)
            {
                return positions;
            }

            foreach (Vector3 coordinate in coordinates)
            {
                GridNode gridNode = grid != null ? grid.GetNode(coordinate) : null;
                Vector3 position = gridNode != null ? gridNode.Position : coordinate;
                if (!positions.Contains(position))
                {
                    positions.Add(position);
                }
            }

            return positions;
        }
    }
}
