using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// An area of a battle room where necron units are brought onto the battlefield. Its cells
	/// come from the scaled cubes under boundsContainer, and its grid nodes from the battle's 1x1
	/// grid.
	/// </summary>
	public class AreaSpawnEnemy : SerializedMonoBehaviour
	{
		[SerializeField, Required("The bounds container has to contain a list of scaled 1x1x1 cube to determine the size of the area", InfoMessageType.Error)]
		private GameObject boundsContainer;

		[DisableInEditorMode]
		[DisableInPlayMode]
		public List<Vector3> gridNodeCoordinates = new List<Vector3>();

		private void Awake()
		{
			// The grid coordinates are computed in Awake, so they are valid only at runtime.
			this.gridNodeCoordinates = this.boundsContainer != null ? GridManager.GetGridNodeCoordinates(this.boundsContainer) : new List<Vector3>();
		}

		private void OnEnable()
		{
			Search.AreaSpawnEnemies.Add(this);
		}

		private void OnDisable()
		{
			Search.AreaSpawnEnemies.Remove(this);
		}

		public IEnumerable<Vector3> GetGridNodeCoordinates()
		{
			return this.gridNodeCoordinates;
		}

		/// <summary>
		/// The grid nodes of the area on the battle's 1x1 grid; cells off the grid are left out,
		/// and there are none outside a battle.
		/// </summary>
		public IEnumerable<GridNode> GetGridNodes()
		{
			if (BattleManager.GridManager == null)
			{
				yield break;
			}

			GridRoom grid = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1);
			if (grid == null)
			{
				yield break;
			}

			foreach (Vector3 coordinate in this.gridNodeCoordinates)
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
