using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Cognition (tactical) points spent each time the skill is used.
	/// </summary>
	public class SkillBehaviourTacticalPointCost : SkillBehaviour
	{
		[SerializeField]
		private int cost;

		/// <summary>
		/// The cost to pay now: for a skill of a weapon, the owner's AttributeWeaponCognitionCost is
		/// added to it (a cost of 2 with a modifier of -2 is free). Never below 0.
		/// </summary>
		public int GetCost()
		{
			int result = cost;
			if (skill != null && IsWeaponSkill(skill))
			{
				IAttributable owner = skill.GetSkillable() as IAttributable;
				if (owner != null && owner.GetAttributes() != null)
				{
					result += Mathf.RoundToInt(owner.GetAttributes().GetValue<AttributeWeaponCognitionCost>());
				}
			}

			return Mathf.Max(0, result);
		}

		/// <summary>
		/// A skill given by an equipment tagged as a weapon, or worn as a weapon by a techpriest.
		/// </summary>
		private static bool IsWeaponSkill(ISkill skill)
		{
			IEquipment equipment = skill.GetEquipment();
			if (equipment == null)
			{
				return false;
			}

			if (equipment.GetBehaviourTag().Has(EquipmentBehaviourTag.TAG.WEAPON))
			{
				return true;
			}

			EquipmentBehaviourModelCustomizeTechpriest customize = equipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
			return customize != null && customize.IsWeapon();
		}

		protected override void Initialize()
		{
		}
	}
}
