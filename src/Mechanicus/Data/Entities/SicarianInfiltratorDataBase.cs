using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Sicarian infiltrator data asset; a troop deployed from the ark.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/SicarianInfiltrator/Base")]
	public class SicarianInfiltratorDataBase : EntityControllableDataBase
	{
		#region Properties
		/// <summary>
		/// Cognition points the player spends to bring the unit onto the battlefield.
		/// </summary>
		[BoxGroup("Deployment")] public int cognitionPointCostDeployment;
		#endregion

		public override TYPE GetEntityType()
		{
			return TYPE.SICARIAN_INFILTRATOR;
		}
		public override bool IsTroop()
		{
			return true;
		}
	}
}
