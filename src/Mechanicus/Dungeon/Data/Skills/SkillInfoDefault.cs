/*
 * Default skill rules. CanUse checks, in order, death, the use limits, cooldown, equipment and
 * (unless skipped) melee aggro. CanExecute runs CanUse first, then adds the action and tactical
 * point checks, so a skill can be usable yet not executable. Every target check returns NONE, so
 * any target is accepted.
 */
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillInfoDefault : SkillInfo
	{
		public override ActionErrorConfig.ERROR CanExecute(bool ignoreAggroMelee = false)
		{
			ActionErrorConfig.ERROR error = CanUse(ignoreAggroMelee);
			if (error != ActionErrorConfig.ERROR.NONE)
			{
				return error;
			}

			error = CanDoAction();
			if (error != ActionErrorConfig.ERROR.NONE)
			{
				return error;
			}

			error = CheckTacticalPoint();
			if (error != ActionErrorConfig.ERROR.NONE)
			{
				return error;
			}

			return ActionErrorConfig.ERROR.NONE;
		}

		public override ActionErrorConfig.ERROR CanUse(bool ignoreAggroMelee = false)
		{
			// Checked first, so a dead node reports NODE_DEAD before any other error.
			if (SearchAllConstraints.Dead(GetNodeSkillable()))
			{
				return ActionErrorConfig.ERROR.NODE_DEAD;
			}
			
			ActionErrorConfig.ERROR error = CheckNbUseInTurn();
			if (error != ActionErrorConfig.ERROR.NONE)
			{
				return error;
			}
			
			error = CheckCooldown();
			if (error != ActionErrorConfig.ERROR.NONE)
			{
				return error;
			}
			
			error = CheckEquipment();
			if (error != ActionErrorConfig.ERROR.NONE)
			{
				return error;
			}

			// Callers pass true to skip the melee aggro restriction entirely.
			if (!ignoreAggroMelee)
			{
				error = CheckMeleeAggro();
				if (error != ActionErrorConfig.ERROR.NONE)
				{
					return error;
				}
			}

			return ActionErrorConfig.ERROR.NONE;
		}

		/// <summary>
		/// Accepts every target, so ISkillInfo.CanTarget always returns NONE for this class.
		/// </summary>
		protected override ActionErrorConfig.ERROR CanTarget(INodeSkillable nodeSkillable)
		{
			return ActionErrorConfig.ERROR.NONE;
		}
		protected override ActionErrorConfig.ERROR CanTarget(INodeDestroyable nodeDestroyable)
		{
			return ActionErrorConfig.ERROR.NONE;
		}
		protected override ActionErrorConfig.ERROR CanTarget(INodeBuffable nodeBuffable)
		{
			return ActionErrorConfig.ERROR.NONE;
		}

	}
}
