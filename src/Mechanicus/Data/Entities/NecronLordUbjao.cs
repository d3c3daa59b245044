using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Entity of necron lord Ubjao, bound to a NodeNecronLordUbjao.
	/// </summary>
	public class NecronLordUbjao : EntityControllable<NecronDataBase, NodeNecronLordUbjao>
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
