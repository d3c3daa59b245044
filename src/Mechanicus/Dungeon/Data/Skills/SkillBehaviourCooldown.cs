using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Turns the skill must rest after each use. The turns left are kept in the skill's data and
	/// run down by one at the end of each of the owner's turns.
	/// </summary>
	public class SkillBehaviourCooldown : SkillBehaviour
	{
		[SerializeField]
		private int cooldown = 1;

		/// <summary>
		/// With the skill cooldown game setting on, the skill can then be used only once per
		/// battle.
		/// </summary>
		[SerializeField]
		private bool canBeConstrainOncePerFight;

		/// <summary>
		/// Turns of rest after a use.
		/// </summary>
		public int GetCooldown()
		{
			return Mathf.Max(0, cooldown);
		}

		public bool CanBeConstrainOncePerFight()
		{
			return canBeConstrainOncePerFight;
		}

		/// <summary>
		/// Puts the skill to rest after a use: its turns left become the cooldown less the
		/// reduction, never below 0 (a cooldown of 3 with a reduction of 1 rests 2 turns).
		/// </summary>
		public void StartCooldown(int reduction = 0)
		{
			if (skill == null || skill.GetData() == null)
			{
				return;
			}

			skill.GetData().cooldown = Mathf.Max(0, GetCooldown() - reduction);
		}

		protected override void Initialize()
		{
		}
	}
}
