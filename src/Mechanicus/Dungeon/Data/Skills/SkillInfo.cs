/*
 * Base class for deciding whether a skill can be used, can be executed, or can target an object.
 * Each check returns an ActionErrorConfig.ERROR, and NONE means the check passed. Subclasses chain
 * the protected checks and stop at the first error. SetSkill must be called before any check,
 * since every check reads the skill field and dereferences it without a null test.
 */
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	public abstract class SkillInfo: ISkillInfo
	{
		/// <summary>
		/// Set through ISkillInfo.SetSkill; no check in this class tolerates it being null.
		/// </summary>
		protected ISkill skill;
		public abstract ActionErrorConfig.ERROR CanExecute(bool ignoreAggroMelee = false);
		public abstract ActionErrorConfig.ERROR CanUse(bool ignoreAggroMelee = false);
		protected abstract ActionErrorConfig.ERROR CanTarget(INodeSkillable   nodeSkillable);
		protected abstract ActionErrorConfig.ERROR CanTarget(INodeDestroyable nodeDestroyable);
		protected abstract ActionErrorConfig.ERROR CanTarget(INodeBuffable    nodeBuffable);

		[NotNull]
		protected INodeSkillable GetNodeSkillable()
		{
			return skill.GetNodeSkillable();
		}

		/// <summary>
		/// A skill with no equipment passes; otherwise the equipment's own info decides.
		/// </summary>
		protected ActionErrorConfig.ERROR CheckEquipment()
		{
			if (skill.GetEquipment() != null)
			{
				return skill.GetEquipment().GetInfo().CanUse(skill);
			}

			return ActionErrorConfig.ERROR.NONE;
		}

		/// <summary>
		/// The once-per-fight rule is checked first, so it takes priority over the per-turn limit.
		/// A limit of 0 means unlimited. With a limit of 2 and 0 remaining uses, the result is
		/// LIMIT_USE_REACH.
		/// </summary>
		protected ActionErrorConfig.ERROR CheckNbUseInTurn()
		{
			ActionErrorConfig.ERROR error = CheckCooldownOncePerFight();
			if (error != ActionErrorConfig.ERROR.NONE)
			{
				return error;
			}
			
			if (skill.GetLimitUseInTurn() == 0)
			{
				return ActionErrorConfig.ERROR.NONE;
			}

			if (skill.GetRemainingUseInTurn() <= 0)
			{
				return ActionErrorConfig.ERROR.LIMIT_USE_REACH;
			}

			return ActionErrorConfig.ERROR.NONE;
		}

		/// <summary>
		/// Blocks a skill only when the SkillCooldown setting is on, the skill's cooldown behaviour
		/// allows a once-per-fight constraint, and nbUseInFight is above 0. Any one of those
		/// missing lets the skill pass.
		/// </summary>
		private ActionErrorConfig.ERROR CheckCooldownOncePerFight()
		{
			if (!SaveManager.Get().dataArk.Settings.SkillCooldown)
			{
				return ActionErrorConfig.ERROR.NONE;
			}
			
			var skillBehaviourCooldown = skill.Get<SkillBehaviourCooldown>();
			if (skillBehaviourCooldown == null || !skillBehaviourCooldown.CanBeConstrainOncePerFight())
			{
				return ActionErrorConfig.ERROR.NONE;
			}

			if (skill.GetData().nbUseInFight <= 0)
			{
				return ActionErrorConfig.ERROR.NONE;
			}

			return ActionErrorConfig.ERROR.ALREADY_USED_IN_BATTLE;
		}

		protected ActionErrorConfig.ERROR CheckTacticalPoint()
		{
			// In room test mode, a Mechanicus player in a room with infiniteTurn set skips the
			// tactical point cost.
			if (DungeonManager.testMod == DungeonManager.TEST_MOD.ROOM && GetNodeSkillable().GetPlayer().Faction.type == Faction.TYPE.MECHANICUS && ((Component) BattleManager.room).GetComponent<RoomTest>().infiniteTurn)
			{
				return ActionErrorConfig.ERROR.NONE;
			}

			// A skill with no tactical point cost behaviour costs nothing and always passes.
			SkillBehaviourTacticalPointCost behaviourTacticalPointCost = skill.Get<SkillBehaviourTacticalPointCost>();
			if (behaviourTacticalPointCost == null)
			{
				return ActionErrorConfig.ERROR.NONE;
			}

			if (!SearchNodePlayerConstraints.HasTacticalPoint(GetNodeSkillable().GetNodePlayer(), behaviourTacticalPointCost.GetCost()))
			{
				return ActionErrorConfig.ERROR.NOT_ENOUGHT_TACTICAL_POINT;
			}

			return ActionErrorConfig.ERROR.NONE;
		}

		protected ActionErrorConfig.ERROR CheckCooldown()
		{
			// Any remaining cooldown above 0 blocks the skill.
			if (skill.GetCooldown() > 0)
			{
				return ActionErrorConfig.ERROR.SKILL_COOLDOWN_ACTIVE;
			}

			return ActionErrorConfig.ERROR.NONE;
		}

		/// <summary>
		/// Applies only to skills using the melee aggro rule and only while the node is active. In
		/// that case, one or more melee aggressors at the node's grid position block the skill.
		/// </summary>
		protected ActionErrorConfig.ERROR CheckMeleeAggro()
		{
			if (!skill.UseAggroMeleeRule())
			{
				return ActionErrorConfig.ERROR.NONE;
			}
			
			if (!SearchAllConstraints.Active((object) GetNodeSkillable()))
			{
				return ActionErrorConfig.ERROR.NONE;
			}

			List<INodeControllable> aggros = SearchINodeControllableFactory.GetMeleeAggro(GetNodeSkillable(), GetNodeSkillable().GridNode);

			if (aggros.Count > 0)
			{
				return ActionErrorConfig.ERROR.IS_AGGRO_IN_MELEE;
			}

			return ActionErrorConfig.ERROR.NONE;
		}

		/// <summary>
		/// Non-action skills pass. Action skills depend on whether the node can still act.
		/// </summary>
		protected ActionErrorConfig.ERROR CanDoAction()
		{
			if (!skill.GetBehaviourType().Is(SkillBehaviourType.TYPE.ACTION))
			{
				return ActionErrorConfig.ERROR.NONE;
			}

			if (SearchINodeSkillableConstraints.CanDoAction(GetNodeSkillable()))
			{
				return ActionErrorConfig.ERROR.NONE;
			}

			return ActionErrorConfig.ERROR.CANT_ACTION;
		}

		void ISkillInfo.SetSkill(ISkill skill) { this.skill = skill; }
		
		/// <summary>
		/// An object can implement several node interfaces. The checks run in the order skillable,
		/// destroyable, buffable, and the first error is returned. An object that implements none
		/// of them passes with NONE.
		/// </summary>
		ActionErrorConfig.ERROR ISkillInfo.CanTarget(object obj)
		{
			ActionErrorConfig.ERROR error;
			INodeSkillable nodeSkillable = obj as INodeSkillable;
			if (nodeSkillable != null)
			{
				error = CanTarget(nodeSkillable);
				if (error != ActionErrorConfig.ERROR.NONE)
				{
					return error;
				}
			}

			INodeDestroyable nodeDestroyable = obj as INodeDestroyable;
			if (nodeDestroyable != null)
			{
				error = CanTarget(nodeDestroyable);
				if (error != ActionErrorConfig.ERROR.NONE)
				{
					return error;
				}
			}

			INodeBuffable nodeBuffable = obj as INodeBuffable;
			if (nodeBuffable != null)
			{
				error = CanTarget(nodeBuffable);
				if (error != ActionErrorConfig.ERROR.NONE)
				{
					return error;
				}
			}

			return ActionErrorConfig.ERROR.NONE;
		}
	}
}
