using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Sirenix.OdinInspector;
using UnityEngine;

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
	}
}
