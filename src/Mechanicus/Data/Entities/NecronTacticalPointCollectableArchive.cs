/*
 * Tactical point entity for the archive node. Data setup passes the entity to the node's data, the
 * name comes from baseData.unitName, and the other hooks do nothing.
 */
using UnityEngine;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.Entities
{
	public class NecronTacticalPointCollectableArchive : EntityTacticalPointCollectable<NecronTacticalPointCollectableArchiveDataBase, NodeTacticalPointNecronArchive>
	{
		#region Setup
		public NecronTacticalPointCollectableArchive()
		{
		}
		protected override void SetupEntity()
		{
		}
		protected override void SetupData()
		{
			Node.data.Setup(this);
		}
		#endregion

		#region Methods
		public override void RefreshData()
		{
		}
		public override string GetName()
		{
			return baseData.unitName;
		}
		#endregion
	}
}
