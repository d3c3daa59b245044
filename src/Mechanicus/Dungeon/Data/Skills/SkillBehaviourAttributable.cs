using Mechanicus.Dungeon.Data.Attributes;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// The skill's own attributes (push back, items used, machine spirit raise, range bonus, uses
	/// per turn...). Each skill instance starts its attributes from a copy of these.
	/// </summary>
	public class SkillBehaviourAttributable : SkillBehaviour
	{
		[SerializeField]
		private AttributeModifierContainer attributes = new AttributeModifierContainer();

		public AttributeModifierContainer GetAttributes()
		{
			return attributes;
		}

		protected override void Initialize()
		{
			if (attributes == null)
			{
				attributes = new AttributeModifierContainer();
			}
		}
	}
}
