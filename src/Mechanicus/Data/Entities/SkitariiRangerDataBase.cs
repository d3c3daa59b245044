using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Skitarii ranger data asset; a troop deployed from the ark.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/SkitariiRanger/Base")]
	public class SkitariiRangerDataBase : EntityControllableDataBase
	{
		#region Properties
		/// <summary>
		/// Cognition points the player spends to bring the unit onto the battlefield.
		/// </summary>
		[BoxGroup("Deployment")] public int cognitionPointCostDeployment;
		#endregion

		public override TYPE GetEntityType()
		{
			return TYPE.SKITARII_RANGER;
		}
		public override bool IsTroop()
		{
			return true;
		}
	}
}
