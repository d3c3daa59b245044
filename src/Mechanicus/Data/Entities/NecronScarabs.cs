using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Entity of a swarm of canoptek scarabs, bound to a NodeScarabs.
	/// </summary>
	public class NecronScarabs : EntityControllable<NecronDataBase, NodeScarabs>
	{
		#region Setup
		protected override void SetupData()
		{
			// Hands this entity to the node's data so the node can refer back to it.
			Node.data.Setup(this);
		}
		#endregion

		#region Methods
		public override void RefreshData()
		{
		}

		public override string GetName()
		{
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}
		#endregion
	}
}
