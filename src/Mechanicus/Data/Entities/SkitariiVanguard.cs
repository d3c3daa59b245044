using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Skitarii vanguard troop entity, created from the ark's team data and bound to a NodeSkitariiVanguard.
	/// </summary>
	public class SkitariiVanguard : EntityControllable<SkitariiVanguardDataBase, NodeSkitariiVanguard>, IEntityMechanicus
	{
		#region Setup
		public SkitariiVanguard()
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
