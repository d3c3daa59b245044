using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of a barrier: the positions of the grid cells it blocks, taken from the cubes under
	/// its bounds container, and whether it still stands. A barrier that fell blocks nothing.
	/// </summary>
	[Serializable]
	public class NodeBarrierData : ISavedInjectable
	{
		public List<Vector3> gridNodeCoordinates = new List<Vector3>();

		public bool isActive = true;

		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			NodeBarrierData oldData = oldObj as NodeBarrierData;
			NodeBarrierData newData = newObj as NodeBarrierData;
			if (oldData == null || newData == null)
			{
				return;
			}

			// The cells come from the scene, which a save does not change.
			if (newData.gridNodeCoordinates == null || newData.gridNodeCoordinates.Count == 0)
			{
				newData.gridNodeCoordinates = oldData.gridNodeCoordinates;
			}
		}

		public void Setup(GameObject boundsContainer)
		{
			gridNodeCoordinates = boundsContainer != null ? GridManager.GetGridNodeCoordinates(boundsContainer) : new List<Vector3>();
		}

		/// <summary>
		/// The grid nodes of the battle's 1x1 grid the barrier blocks; none once it fell or
		/// outside a battle.
		/// </summary>
		public IEnumerable<GridNode> GetUnwalkableNodes()
		{
			if (!isActive || BattleManager.GridManager == null)
			{
				yield break;
			}

			GridRoom grid = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1);
			if (grid == null)
			{
				yield break;
			}

			foreach (Vector3 coordinate in gridNodeCoordinates)
			{
				GridNode gridNode = grid.GetNode(coordinate);
				if (gridNode != null)
				{
					yield return gridNode;
				}
			}
		}
	}
}
