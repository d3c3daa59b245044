using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Heretek techpriest entity; its look comes from the info of its data asset.
	/// </summary>
	public class XenariteTechpriest : EntityControllable<XenariteTechpriestDataBase, NodeXenariteTechpriest>
	{
		#region Setup
		protected override void SetupData()
		{
			// Hands this entity to the node's data so the node can refer back to it.
			Node.data.Setup(this);
			Node.SpawnModel();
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
