using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Sicarian rustalker troop entity, created from the ark's team data and bound to a NodeSicarianRustalker.
	/// </summary>
	public class SicarianRustalker : EntityControllable<SicarianRustalkerDataBase, NodeSicarianRustalker>, IEntityMechanicus
	{
		#region Setup
		public SicarianRustalker()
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
