using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Servitor data asset; a troop deployed from the ark.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/Servitor/Base")]
	public class ServitorDataBase : EntityControllableDataBase
	{
		#region Properties
		/// <summary>
		/// Cognition points the player spends to bring the unit onto the battlefield.
		/// </summary>
		[BoxGroup("Deployment")] public int cognitionPointCostDeployment;
		#endregion

		public override TYPE GetEntityType()
		{
			return TYPE.SERVITOR;
		}
		public override bool IsTroop()
		{
			return true;
		}
	}
}
