using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Data asset of the heretek servitors the boss calls in.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/XenariteServitor/Base")]
	public class XenariteServitorDataBase : EntityControllableDataBase
	{
		public override TYPE GetEntityType()
		{
			return TYPE.XENARITE_SERVITOR;
		}
		public override bool IsTroop()
		{
			return false;
		}
	}
}
