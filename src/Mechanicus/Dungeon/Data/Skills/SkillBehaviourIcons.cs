using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Icon of the skill on its buttons, tooltips and buff lists.
	/// </summary>
	public class SkillBehaviourIcons : SkillBehaviour
	{
		[SerializeField]
		private Sprite icon;

		public Sprite GetIcon()
		{
			return icon;
		}

		protected override void Initialize()
		{
		}
	}
}
