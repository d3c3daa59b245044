/*
 * Base for area-trigger data components. It holds which players can trigger the area, its
 * awakening level, display and movement flags, and its grid footprint.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	public abstract class AreaTriggerDataMb : SerializedMonoBehaviour
	{
		[UnityEngine.SerializeField, Required("The bounds container has to contain a list of scaled 1x1x1 cube to determine the size of the platform", InfoMessageType.Error)]
		private GameObject boundsContainer;
		[AssetList(Path = "/Data/Players")]
		public List<Player> playerTriggerables;
		public bool isShown;
        [InspectorAttributes.AwakeLevelForLD]
        public AWAKE_LEVEL awakeLevel;
		public bool doNotStopMove;
        
		[DisableInEditorMode] [DisableInPlayMode]
		public List<Vector3> gridNodeCoordinates = new List<Vector3>();
        
		/// <summary>
		/// Fills gridNodeCoordinates from the cubes under boundsContainer when the object wakes, so
		/// the list is populated only at runtime and stays read-only in the inspector.
		/// </summary>
		private void Awake()
		{
			this.gridNodeCoordinates = GridManager.GetGridNodeCoordinates(this.boundsContainer);
		}
	}
}
