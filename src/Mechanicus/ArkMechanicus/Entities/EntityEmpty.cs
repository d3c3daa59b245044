/*
 * Null object that implements the skill and attribute interfaces with empty containers. The
 * private constructor makes the static blank the only instance.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.ArkMechanicus.Entities {
	public class EntityEmpty : ISkillable, IAttributable {
		#region Variables
		private AttributeModifierContainer attributeModifierContainer;
		private SkillContainer skillContainer;
		/// <summary>
		/// A single shared instance: anything added to its containers is seen by every user of
		/// blank.
		/// </summary>
		public static EntityEmpty blank = new EntityEmpty();
		#endregion

		#region Methods

		private EntityEmpty() {
			attributeModifierContainer = new AttributeModifierContainer();
			skillContainer = new SkillContainer();
		}
		#region IAttributable Implementation

		public AttributeModifierContainer GetAttributes() {
			return attributeModifierContainer;
		}
		#endregion

		#region ISkillable Implementation
		public SkillContainer GetSkills() {
			return skillContainer;
		}
		#endregion
		#endregion

	}
}
