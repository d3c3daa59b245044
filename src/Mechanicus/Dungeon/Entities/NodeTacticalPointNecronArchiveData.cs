using System;
using Mechanicus.Data.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of a necron archive holding cognition points: how many it still holds.
	/// </summary>
	[Serializable]
	public class NodeTacticalPointNecronArchiveData : ISavedInjectable
	{
		[NonSerialized]
		public NecronTacticalPointCollectableArchive entity;

		/// <summary>
		/// Cognition points left in the archive.
		/// </summary>
		public int tacticalPoint = 1;

		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			NodeTacticalPointNecronArchiveData oldData = oldObj as NodeTacticalPointNecronArchiveData;
			NodeTacticalPointNecronArchiveData newData = newObj as NodeTacticalPointNecronArchiveData;
			if (oldData == null || newData == null)
			{
				return;
			}

			newData.entity = oldData.entity;
		}

		public void Setup(NecronTacticalPointCollectableArchive entity)
		{
			this.entity = entity;
		}

		/// <summary>
		/// Takes up to nb points out of the archive and returns how many were taken.
		/// </summary>
		public int Collect(int nb)
		{
			int taken = Mathf.Clamp(nb, 0, tacticalPoint);
			tacticalPoint -= taken;
			return taken;
		}
	}
}
