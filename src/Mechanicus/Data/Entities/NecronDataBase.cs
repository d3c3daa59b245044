using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Data asset of a necron unit; one class serves every kind of necron, whose type is set on
	/// the asset.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/Necron/Base")]
	public class NecronDataBase : EntityControllableDataBase
	{
		#region Properties
		[BoxGroup("Description")]
		public TYPE necronType = TYPE.NECRON_WARRIOR;
		#endregion

		public override TYPE GetEntityType()
		{
			return necronType;
		}
		public override bool IsTroop()
		{
			return false;
		}
	}
}
