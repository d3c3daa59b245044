/*
 * Defines a dialog malus that damages one playable unit picked at random. GetDamage yields either
 * a fixed editor value or a config min/max interpolated by Quality and scaled by multiplier.
 * GetTaskTrigger filters the playable entities against that amount and wraps the chosen one in a
 * TaskEventActionRewardDamageUnit. An optional type constraint limits targets to techpriests or
 * troops and also selects the icon.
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
    public class DungeonEventDialogActionRewardDamage : DungeonEventDialogActionReward
    {
		public DungeonEventDialogActionRewardDamage() 
		{
			
		}
		#region members
		[SerializeField]
        private bool constrainType = false;
		/// <summary>
		/// Only read when constrainType is set, and the same choice drives both target filtering
		/// and the icon.
		/// </summary>
		[SerializeField , Sirenix.OdinInspector.ShowIf("constrainType", true) ]
		private UNIT_TYPE constrainEntityType = UNIT_TYPE.TECHPRIESTS;
		enum UNIT_TYPE { TECHPRIESTS, TROOPS}

		[SerializeField]
		private bool overrideDamage = false;
		[SerializeField, Sirenix.OdinInspector.ShowIf("overrideDamage", true)]
		private int overridedDamage;
		#endregion

		#region override
		protected override bool ShowQuality()
		{
			return !overrideDamage;
		}
		protected override bool ShowMultiplier()
		{
			return !overrideDamage;
		}
		protected override void AfterMultiplier()
		{

		}

		public override int GetPriorityLevel()
        {
            return -10;
        }

        public override bool CanReward()
        {
            return true;
        }
		/// <summary>
		/// A fixed value bypasses Quality and multiplier. Example: min 4, max 12 and Quality 0.25
		/// give 6, and multiplier 2 makes that 12.
		/// </summary>
		private int GetDamage()
		{
			if (overrideDamage)
			{
				return overridedDamage;
			}
			float lifeQuality = Mathf.Lerp(AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventDamageMin, AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardEventDamageMax, Quality);
			return Mathf.RoundToInt(lifeQuality * multiplier);
		}

		public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            // Computed once before filtering, because the health check compares against this exact
            // amount and the same value goes into the task.
            int damage = GetDamage();
			List< INodeDestroyable > allowedTarget = new List<INodeDestroyable>();
			foreach (var entity in DungeonManager.GetAllMechanicusPlayable())
			{
				if (!(entity is INodeDestroyable entityDestroyable))
				{
					continue;
				}
				if (SearchAllConstraints.Dead(entity))
				{
					continue;
				}
				// Keeps only units that survive the hit: with damage 5, a unit at 5 health is
				// skipped and one at 6 stays.
				if (entityDestroyable.GetLife().Get(Data.Entities.EntityLife.TYPE.HEALTH) <= damage)
				{
					continue;
				}
				// Units for which HasMaxHpHealth is false are skipped as well.
				if (!SearchINodeDestroyableConstraints.HasMaxHpHealth(entityDestroyable))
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
			// The result is null when no unit passes every filter.
			if (allowedTarget.Count == 0)
			{
				return null;
			}
			// The int overload of Range excludes its upper bound, so each index from 0 to Count-1
			// is equally likely.
			int index = Random.Range(0, allowedTarget.Count);
			return new TaskEventActionRewardDamageUnit(this, damage, allowedTarget[index]);
		}

		public override TYPE GetActionType()
		{
			return TYPE.DAMAGED;
		}
        public override Sprite GetEventActionRewardIcon()
        {
			// Troops get the unit icon, while unconstrained and techpriest rewards share the
			// techpriest icon.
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
