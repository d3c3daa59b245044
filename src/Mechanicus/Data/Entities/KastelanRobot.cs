using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Kastelan robot troop entity, created from the ark's team data and bound to a NodeKastelanRobot.
	/// </summary>
	public class KastelanRobot : EntityControllable<KastelanRobotDataBase, NodeKastelanRobot>, IEntityMechanicus
	{
		#region Setup
		public KastelanRobot()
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
