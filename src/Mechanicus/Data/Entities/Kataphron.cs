using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Kataphron troop entity, created from the ark's team data and bound to a NodeKataphron.
	/// </summary>
	public class Kataphron : EntityControllable<KataphronDataBase, NodeKataphron>, IEntityMechanicus
	{
		#region Setup
		public Kataphron()
		{
		}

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
