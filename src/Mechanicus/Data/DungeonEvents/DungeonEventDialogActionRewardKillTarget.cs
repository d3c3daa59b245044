/*
 * Describes a bonus event reward that names the targets to kill by Guid. The work itself is done
 * by the TaskEventActionRewardKillTarget it creates.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Utils;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Data.DungeonEvents
{
	[Serializable]
	public class DungeonEventDialogActionRewardKillTarget : DungeonEventDialogActionReward
	{
		public EntityDataBase.TYPE targetType;
		[SerializeField]
		private List<Guid> targetGuids = new List<Guid>();

		public IEnumerable<Guid> GetTargetsToKill()
		{
			// A null list yields nothing instead of throwing.
			if (targetGuids == null) yield break;

			foreach (var guid in targetGuids)
			{
				yield return guid;
			}
		}
		
		/// <summary>
		/// Reports quality and multiplier as not applicable to this reward.
		/// </summary>
		protected override bool ShowQuality()
		{
			return false;
		}
	
		protected override bool ShowMultiplier()
		{
			return false;
		}
		
		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			return new TaskEventActionRewardKillTarget(this);
		}

		public override DungeonEventDialogAction.TYPE GetActionType()
		{
			return TYPE.BONUS;
		}

		/// <summary>
		/// Offered only when at least one target Guid is set.
		/// </summary>
		public override bool CanReward()
		{
			if (this.targetGuids == null || this.targetGuids.Count == 0) return false;
			return true;
		}

		/// <summary>
		/// Has no icon and no description, so GetEventActionRewardIcons skips it.
		/// </summary>
		public override Sprite GetEventActionRewardIcon()
		{
			return null;
		}

		public override string GetActionDescription()
		{
			return null;
		}
	}
}
