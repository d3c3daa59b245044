using Mechanicus.Dungeon.Data.Attributes;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Attributes the skill adds to its owner's as modifiers for as long as the owner has the skill
	/// (range, movement, weapon cognition cost...).
	/// </summary>
	public class SkillBehaviourOwnerAttributeModifier : SkillBehaviour
	{
		[SerializeField]
		private AttributeModifierContainer attributes = new AttributeModifierContainer();

		/// <summary>
		/// The modifiers given to the owner, held as the base attributes of this container.
		/// </summary>
		public AttributeModifierContainer GetAttributes()
		{
			if (attributes == null)
			{
				attributes = new AttributeModifierContainer();
			}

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
