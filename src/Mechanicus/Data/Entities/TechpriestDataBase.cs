using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Techpriest data asset. The name, level and experience set here are the starting values of a
	/// new techpriest; afterwards the ark's save data holds them and copies them back into the
	/// working copy of this asset when the techpriest goes on a mission.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/Techpriest/Base")]
	public class TechpriestDataBase : EntityControllableDataBase
	{
		#region Properties
		[BoxGroup("Identity")] public string firstname;
		[BoxGroup("Identity")] public string lastname;
		[BoxGroup("Identity")] public int level;
		[BoxGroup("Identity")] public int xp;
		/// <summary>
		/// Energy a new techpriest can give to plugged equipment.
		/// </summary>
		[BoxGroup("Identity")] public int augmentCapacity = 2;
		#endregion

		public override TYPE GetEntityType()
		{
			return TYPE.TECHPRIEST;
		}
		public override bool IsTroop()
		{
			return false;
		}
	}
}
