using System;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of an AreaTriggerAll: the area and the players it reacts to, its task and the
	/// interactive nodes it sets off, taken from its scene data, and whether it is armed. The task
	/// and the listed objects belong to the scene and are not saved.
	/// </summary>
	[Serializable]
	public class AreaTriggerAllData : ISavedInjectable
	{
		public List<Vector3> gridNodeCoordinates = new List<Vector3>();

		public List<Player> playerTriggerables = new List<Player>();

		public bool isShown;

		public AWAKE_LEVEL awakeLevel;

		public bool doNotStopMove;

		public bool isActive = true;

		public bool deactiveNecronActivityUi;

		public Vector3 position;

		[NonSerialized]
		public ITaskIAreaTriggerTask task;

		[NonSerialized]
		public List<GameObject> nodeInteractivesToTrigger = new List<GameObject>();

		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			AreaTriggerAllData oldData = oldObj as AreaTriggerAllData;
			AreaTriggerAllData newData = newObj as AreaTriggerAllData;
			if (oldData == null || newData == null)
			{
				return;
			}

			// The area, the task and the listed objects come from the scene, which a save does
			// not change.
			if (newData.gridNodeCoordinates == null || newData.gridNodeCoordinates.Count == 0)
			{
				newData.gridNodeCoordinates = oldData.gridNodeCoordinates;
			}
			if (newData.playerTriggerables == null || newData.playerTriggerables.Count == 0)
			{
				newData.playerTriggerables = oldData.playerTriggerables;
			}
			newData.task = oldData.task;
			newData.nodeInteractivesToTrigger = oldData.nodeInteractivesToTrigger;
		}

		public void Setup(AreaTriggerAllDataMb dataMb)
		{
			gridNodeCoordinates = new List<Vector3>(dataMb.gridNodeCoordinates);
			playerTriggerables = dataMb.playerTriggerables != null ? new List<Player>(dataMb.playerTriggerables) : new List<Player>();
			isShown = dataMb.isShown;
			awakeLevel = dataMb.awakeLevel;
			doNotStopMove = dataMb.doNotStopMove;
			deactiveNecronActivityUi = dataMb.deactiveNecronActivityUi;
			task = dataMb.task;
			nodeInteractivesToTrigger = dataMb.nodeInteractivesToTrigger != null ? new List<GameObject>(dataMb.nodeInteractivesToTrigger) : new List<GameObject>();
			isActive = true;
			position = dataMb.transform.position;
		}
	}
}
