using System;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of a flying platform: the points of its path, taken from its scene data in order, and
	/// the point it stands at. It flies from point to point, back to the first after the last.
	/// </summary>
	[Serializable]
	public class FlyingPlatformData : ISavedInjectable
	{
		public List<Vector3> path = new List<Vector3>();

		/// <summary>
		/// Index in the path of the point the platform stands at.
		/// </summary>
		public int pathIndex;

		public bool activateEveryFullTurn;

		public bool autoExecuteWhenEnterRoom;

		public List<int> autoExecuteAtFullTurns = new List<int>();

		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			FlyingPlatformData oldData = oldObj as FlyingPlatformData;
			FlyingPlatformData newData = newObj as FlyingPlatformData;
			if (oldData == null || newData == null)
			{
				return;
			}

			// The path comes from the scene, which a save does not change.
			if (newData.path == null || newData.path.Count == 0)
			{
				newData.path = oldData.path;
			}
		}

		/// <summary>
		/// The path is the positions of the children of the path container, in their order.
		/// </summary>
		public void Setup(FlyingPlatformDataMb dataMb)
		{
			path = new List<Vector3>();
			if (dataMb.pathContainer != null)
			{
				foreach (Transform point in dataMb.pathContainer)
				{
					path.Add(point.position);
				}
			}
			pathIndex = 0;
			activateEveryFullTurn = dataMb.activateEveryFullTurn;
			autoExecuteWhenEnterRoom = dataMb.autoExecuteWhenEnterRoom;
			autoExecuteAtFullTurns = dataMb.autoExecuteAtFullTurns != null ? new List<int>(dataMb.autoExecuteAtFullTurns) : new List<int>();
		}
	}
}
