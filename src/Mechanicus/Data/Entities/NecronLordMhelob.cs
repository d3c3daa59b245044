using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Entity of necron lord Mhelob, bound to a NodeNecronLordMhelob.
	/// </summary>
	public class NecronLordMhelob : EntityControllable<NecronDataBase, NodeNecronLordMhelob>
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
