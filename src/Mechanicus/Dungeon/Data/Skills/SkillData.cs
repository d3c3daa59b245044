/*
 * Holds per-skill usage counters, cooldown and flags, and reports which equipment slot the skill's
 * equipment occupies.
 */
using Mechanicus.Saves;
using Mechanicus.Utils;
using Sirenix.Serialization;
using UnityEngine;
using Mechanicus.Data.Customizations;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillData
	{
		private ISkill skill;
	
		public float nbUse;
		public int nbUseInTurn;
		public int nbUseInFight;
		public int nbUseTotal;

		public int nbCognitionPointSpent = 0;

		public int cooldown;

		public bool hasOpportunityAttack = false;
		
		public void Initialize(ISkill skill)
		{
			this.skill = skill;
		}

		public void Load(ISkill skill)
		{
			this.skill = skill;
		}

		/// <summary>
		/// Requires Initialize or Load to have run first; a skill with no equipment gives
		/// SLOT.NONE.
		/// </summary>
		public SLOT GetEquipmentSlot()
		{
			if (skill.GetEquipment() == null)
				return SLOT.NONE;

			return skill.GetEquipment().GetInfo().Slot;
		}
	}
}
