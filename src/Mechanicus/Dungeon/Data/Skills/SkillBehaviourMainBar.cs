using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Look of the skill's button in the unit's main skill bar.
	/// </summary>
	public class SkillBehaviourMainBar : SkillBehaviour
	{
		/// <summary>
		/// Tint of the icon while the skill can be used.
		/// </summary>
		[SerializeField]
		private Color useColor = Color.white;

		public Color GetUseColor()
		{
			return useColor;
		}

		protected override void Initialize()
		{
		}
	}
}
