using Mechanicus.ArkMechanicus.Entities;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Data asset of a heretek techpriest; it wears the customizable techpriest model, whose look
	/// and portraits come from info.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/XenariteTechpriest/Base")]
	public class XenariteTechpriestDataBase : EntityControllableDataBase
	{
		#region Properties
		[BoxGroup("Description")]
		[Required]
		public TechpriestInfo info;
		#endregion

		public override TYPE GetEntityType()
		{
			return TYPE.XENARITE_TECHPRIEST;
		}
		public override bool IsTroop()
		{
			return false;
		}
	}
}
