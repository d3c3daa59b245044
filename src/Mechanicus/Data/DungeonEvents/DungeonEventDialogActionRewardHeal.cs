/*
 * Defines a dialog bonus that heals one living playable unit, preferring the most injured.
 * CanReward checks that at least one unit matching the optional techpriest/troop constraint has
 * HasMaxHpHealth false. GetTaskTrigger picks the target by lowest health, then lowest max health,
 * then a coin flip, and passes it with the heal amount to a TaskEventActionRewardHealUnit.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[System.Serializable]
	public class DungeonEventDialogActionRewardHeal : DungeonEventDialogActionReward
	{
		[SerializeField]
		private bool constrainType = false;

		[SerializeField, Sirenix.OdinInspector.ShowIf("constrainType", true)]
		private UNIT_TYPE constrainEntityType = UNIT_TYPE.TECHPRIESTS;
		enum UNIT_TYPE { TECHPRIESTS, TROOPS }

		[SerializeField]
		private bool overrideHeal = false;
		[SerializeField, Sirenix.OdinInspector.ShowIf("overrideHeal", true)]
		private int overridedHeal;


		#region override
		protected override bool ShowQuality()
		{
			return !overrideHeal;
		}
		protected override bool ShowMultiplier()
		{
			return !overrideHeal;
		}
		protected override void AfterMultiplier()
		{
			
		}
        public override int GetPriorityLevel()
        {
			return -10;
        }
        /// <summary>
        /// A fixed value bypasses Quality and multiplier. Otherwise the heal min/max is
        /// interpolated: min 5, max 15 and Quality 0.8 give 13, and multiplier 1 keeps 13.
        /// </summary>
        private int GetHeal()
		{
			if (overrideHeal)
			{
				return overridedHeal;
			}
			float lifeQuality = Mathf.Lerp(AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventHealMin, AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventHealMax, Quality);
			return Mathf.RoundToInt(lifeQuality * multiplier);
		}

		/// <summary>
		/// Returns true at the first matching unit for which HasMaxHpHealth is false, and false
		/// when there is none or the list is empty.
		/// </summary>
		public override bool CanReward()
		{
			foreach (var entity in DungeonManager.GetAllMechanicusPlayableNotDead())
			{
				if (!(entity is INodeDestroyable entityDestroyable))
				{
					continue;
				}
				if (constrainType)
				{
					if (constrainEntityType == UNIT_TYPE.TECHPRIESTS)
					{
						if(!entity.IsTechpriest())
						{
							continue;
						}
					}
					else if (constrainEntityType == UNIT_TYPE.TROOPS)
					{
						if (!entity.IsTroop())
						{
							continue;
						}
					}
				}
				if (!SearchINodeDestroyableConstraints.HasMaxHpHealth(entityDestroyable))
				{
					return true;
				}
			}
			return false;
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			List<INodeDestroyable> allowedTarget = new List<INodeDestroyable>();
			INodeDestroyable selected = null;

			foreach (var entity in DungeonManager.GetAllMechanicusPlayableNotDead())
			{
				if (!(entity is INodeDestroyable entityDestroyable))
				{
					continue;
				}
				// Assigned before any filter, so when no unit passes, selected ends as the last
				// destroyable enumerated, whatever its health or type, or null when there is none.
				selected = entityDestroyable;
				if (SearchINodeDestroyableConstraints.HasMaxHpHealth(entityDestroyable))
				{
					continue;
				}
				if (constrainType)
				{
					if (constrainEntityType == UNIT_TYPE.TECHPRIESTS)
					{
						if (!entity.IsTechpriest())
						{
							continue;
						}
					}
					else if (constrainEntityType == UNIT_TYPE.TROOPS)
					{
						if (!entity.IsTroop())
						{
							continue;
						}
					}
				}
				allowedTarget.Add(entityDestroyable);
			}
			// With at least one candidate the fallback is dropped, so the comparison below starts
			// from the first candidate.
			if (allowedTarget.Count > 0)
			{
				selected = null;
			}
			// Example: A at 4/10 and B at 4/8 tie on health, so B wins on its lower max. A C at
			// 3/12 would beat both on health.
			foreach (var entity in allowedTarget)
			{
				//first one to choose
				if(selected == null)
				{
					selected = entity;
					continue;
				}
				//pick lower life
				if (entity.GetLife().Get(Data.Entities.EntityLife.TYPE.HEALTH) < selected.GetLife().Get(Data.Entities.EntityLife.TYPE.HEALTH))
				{
					selected = entity;
					continue;
				}
				if (entity.GetLife().Get(Data.Entities.EntityLife.TYPE.HEALTH) == selected.GetLife().Get(Data.Entities.EntityLife.TYPE.HEALTH))
				{
					//pick lower max life
					if (entity.GetLife().GetMax(Data.Entities.EntityLife.TYPE.HEALTH) < selected.GetLife().GetMax(Data.Entities.EntityLife.TYPE.HEALTH))
					{
						selected = entity;
						continue;
					}
					//50/50 tie
					if (entity.GetLife().GetMax(Data.Entities.EntityLife.TYPE.HEALTH) == selected.GetLife().GetMax(Data.Entities.EntityLife.TYPE.HEALTH))
					{
						// Range(0, 2) yields 0 or 1. Each tie replaces the current pick on a coin
						// flip, so with three equal candidates the last one wins half the time and
						// each of the first two a quarter.
						if (UnityEngine.Random.Range(0, 2) == 0)
						{
							selected = entity;
							continue;
						}
					}
				}
			}
			
			// GetHeal runs only here, after selection. Through the fallback above, selected can be
			// a unit that failed the filters, or null.
			return new TaskEventActionRewardHealUnit(this, selected, GetHeal());
		}

		public override TYPE GetActionType()
		{
			return TYPE.BONUS;
		}
		public override Sprite GetEventActionRewardIcon()
		{
			if (constrainType)
			{
				if (constrainEntityType == UNIT_TYPE.TECHPRIESTS)
				{
					return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardLifeTp;
				}
				else
				{
					return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardLifeUnit;
				}
			}
			return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardLifeTp;
		}

		public override string GetActionDescription()
        {
			return null;
        }
		#endregion
	}
}
