using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Kastelan robot data asset; a troop deployed from the ark.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/KastelanRobot/Base")]
	public class KastelanRobotDataBase : EntityControllableDataBase
	{
		#region Properties
		/// <summary>
		/// Cognition points the player spends to bring the unit onto the battlefield.
		/// </summary>
		[BoxGroup("Deployment")] public int cognitionPointCostDeployment;
		#endregion

		public override TYPE GetEntityType()
		{
			return TYPE.KASTELAN_ROBOT;
		}
		public override bool IsTroop()
		{
			return true;
		}
	}
}
