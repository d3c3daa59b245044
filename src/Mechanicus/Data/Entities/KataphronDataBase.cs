using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Kataphron data asset; a troop deployed from the ark.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/Kataphron/Base")]
	public class KataphronDataBase : EntityControllableDataBase
	{
		#region Properties
		/// <summary>
		/// Cognition points the player spends to bring the unit onto the battlefield.
		/// </summary>
		[BoxGroup("Deployment")] public int cognitionPointCostDeployment;
		#endregion

		public override TYPE GetEntityType()
		{
			return TYPE.KATAPHRON;
		}
		public override bool IsTroop()
		{
			return true;
		}
	}
}
