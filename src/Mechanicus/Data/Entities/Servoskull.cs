/*
 * Servoskull runtime entity tied to a NodeServoskull component; on data setup it hands itself to
 * the node's data, and its name comes from baseData.unitName.
 */
using UnityEngine;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Data.Equipments;
namespace Mechanicus.Data.Entities
{
	public class Servoskull : Entity<ServoskullDataBase, Dungeon.Entities.NodeServoskull>
	{
		#region Setup
		public Servoskull()
		{
		}
		public Servoskull(ServoskullDataBase refData)
		{
			// Keeps the given definition asset as refData.
			this.refData = refData;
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
		public Dungeon.Entities.NodeServoskull GetNodeServoskull()
		{
			return Node;
		}
		public override string GetName()
		{
			return baseData.unitName;
		}
		#endregion
	}
}
