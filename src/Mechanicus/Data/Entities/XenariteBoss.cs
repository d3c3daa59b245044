using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Heretek boss entity. servitorStaticEntity is the template of the servitors it calls in: each
	/// reinforcement is a copy of it.
	/// </summary>
	public class XenariteBoss : EntityControllable<XenariteBossDataBase, NodeXenariteBoss>
	{
		#region Fields
		[BoxGroup("Reinforcement")]
		public XenariteServitor servitorStaticEntity;
		#endregion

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
