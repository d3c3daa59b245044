using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Data asset of the heretek boss; the taunts are localization terms said one after the other,
	/// one per use of the taunt skill.
	/// </summary>
	[CreateAssetMenu(menuName = "Entities/XenariteBoss/Base")]
	public class XenariteBossDataBase : EntityControllableDataBase
	{
		#region Properties
		[BoxGroup("Taunts")]
		[I2.Loc.TermsPopup]
		public List<string> tauntSentences = new List<string>();

		[BoxGroup("Taunts")]
		[AssetList(Path = "/Data/Story/Characters/")]
		public Character tauntCharacter;
		#endregion

		public override TYPE GetEntityType()
		{
			return TYPE.XENARITE_BOSS;
		}
		public override bool IsTroop()
		{
			return false;
		}
	}
}
