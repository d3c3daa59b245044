using System;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Scene data of an AreaSpawn: which start it belongs to, whether reinforcements arrive there,
	/// and the positions of its grid cells.
	/// </summary>
	[Serializable]
	public class AreaSpawnData
	{
		public AreaSpawnDataMb.START_POSITION startPosition;

		public bool forReinforcement;

		public List<Vector3> gridNodeCoordinates = new List<Vector3>();

		public void Setup(AreaSpawnDataMb dataMb)
		{
			startPosition = dataMb.startPosition;
			forReinforcement = dataMb.forReinforcement;
			gridNodeCoordinates = new List<Vector3>(dataMb.gridNodeCoordinates);
		}
	}
}
