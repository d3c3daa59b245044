/*
 * Scene component that marks a spawn area. On Awake it converts the cubes under boundsContainer
 * into grid node coordinates. During setup it hands itself to the AreaSpawn node found on this
 * object or a child.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Grid;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	public class AreaSpawnDataMb : SerializedMonoBehaviour, ZenveVik.Interfaces.Triggers.ISetupable
	{
		public enum START_POSITION
		{
			START_POSITION_1 = 0,
			START_POSITION_2 = 1,
			START_POSITION_3 = 2
		}
		
		/// <summary>
		/// Selects one of three start slots, numbered 0 to 2.
		/// </summary>
		public START_POSITION startPosition;
		[UnityEngine.SerializeField, Required("The bounds container has to contain a list of scaled 1x1x1 cube to determine the size of the platform", InfoMessageType.Error)]
		private GameObject boundsContainer;
		public bool forReinforcement; 
		
		[DisableInEditorMode] [DisableInPlayMode]
		public List<Vector3> gridNodeCoordinates = new List<Vector3>();
        
		private void Awake()
		{
			this.gridNodeCoordinates = GridManager.GetGridNodeCoordinates(this.boundsContainer);
		}
		
		void ZenveVik.Interfaces.Triggers.ISetupable.Setup()
		{
			var node = gameObject.GetComponentInChildren<Dungeon.Entities.AreaSpawn>();
			// Setup is skipped silently when there is no AreaSpawn node.
			if (node == null)
			{
				return;
			}
			
			node.data.Setup(this);
		}

		/// <summary>
		/// Exposes this component's own GameObject through the interface.
		/// </summary>
		GameObject ZenveVik.Interfaces.Triggers.ISetupable.gameObject => base.gameObject;
	}
}
