using System;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of a ground trap: the area and the players it reacts to, taken from its scene data,
	/// and whether it is armed. A trap with an awake level stays unarmed until the necrons reach
	/// that level.
	/// </summary>
	[Serializable]
	public class AreaTriggerGroundTrapData : ISavedInjectable
	{
		public List<Vector3> gridNodeCoordinates = new List<Vector3>();

		public List<Player> playerTriggerables = new List<Player>();

		public bool isShown;

		public AWAKE_LEVEL awakeLevel;

		public bool doNotStopMove;

		public bool isActive = true;

		public Vector3 position;

		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			AreaTriggerGroundTrapData oldData = oldObj as AreaTriggerGroundTrapData;
			AreaTriggerGroundTrapData newData = newObj as AreaTriggerGroundTrapData;
			if (oldData == null || newData == null)
			{
				return;
			}

			// The area comes from the scene, which a save does not change.
			if (newData.gridNodeCoordinates == null || newData.gridNodeCoordinates.Count == 0)
			{
				newData.gridNodeCoordinates = oldData.gridNodeCoordinates;
			}
			if (newData.playerTriggerables == null || newData.playerTriggerables.Count == 0)
			{
				newData.playerTriggerables = oldData.playerTriggerables;
			}
		}

		public void Setup(AreaTriggerGroundTrapDataMb dataMb)
		{
			gridNodeCoordinates = new List<Vector3>(dataMb.gridNodeCoordinates);
			playerTriggerables = dataMb.playerTriggerables != null ? new List<Player>(dataMb.playerTriggerables) : new List<Player>();
			isShown = dataMb.isShown;
			awakeLevel = dataMb.awakeLevel;
			doNotStopMove = dataMb.doNotStopMove;
			isActive = awakeLevel == AWAKE_LEVEL.LEVEL_0;
			position = dataMb.transform.position;
		}
	}
}
