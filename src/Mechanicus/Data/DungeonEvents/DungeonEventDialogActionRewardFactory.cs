/*
 * Bundles twelve optional dialog rewards into one action, each pairing a bool flag with a
 * preconfigured reward object. GetActions yields the objects whose flag is set, in declaration
 * order. The bundle itself produces no task, returns no icon or description, reports NEUTRAL and
 * uses priority -100.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[System.Serializable]
	public class DungeonEventDialogActionRewardFactory : DungeonEventDialogAction
	{
		#region members

		/// <summary>
		/// Each flag only gates whether its reward is yielded, and clearing it keeps that reward's
		/// settings serialized. Each reward starts as a new instance from its field initializer.
		/// </summary>
		public bool hasBlueprint;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasBlueprint", true)]
		public DungeonEventDialogActionRewardBlueprint blueprint = new DungeonEventDialogActionRewardBlueprint();

		public bool hasCartography;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasCartography", true)]
		public DungeonEventDialogActionRewardCartography cartography = new DungeonEventDialogActionRewardCartography();

		public bool hasCognition;
		/// <summary>
		/// Built with the parameterless constructor, so its amount is computed from Quality unless
		/// a fixed value is set in the editor.
		/// </summary>
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasCognition", true)]
		public DungeonEventDialogActionRewardCognitionPoint cognition = new DungeonEventDialogActionRewardCognitionPoint();

		public bool hasDamage;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasDamage", true)]
		public DungeonEventDialogActionRewardDamage damage = new DungeonEventDialogActionRewardDamage();

		public bool hasDamageGroup;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasDamageGroup", true)]
		public DungeonEventDialogActionRewardDamageGroup damageGroup = new DungeonEventDialogActionRewardDamageGroup();

		public bool hasData;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasData", true)]
		public DungeonEventDialogActionRewardData data = new DungeonEventDialogActionRewardData();

		public bool hasHeal;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasHeal", true)]
		public DungeonEventDialogActionRewardHeal heal = new DungeonEventDialogActionRewardHeal();

		public bool hasHealGroup;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasHealGroup", true)]
		public DungeonEventDialogActionRewardHealGroup healGroup = new DungeonEventDialogActionRewardHealGroup();

		public bool hasIncreaseAwakening;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasIncreaseAwakening", true)]
		public DungeonEventDialogActionRewardIncreaseAwakening increaseAwakening = new DungeonEventDialogActionRewardIncreaseAwakening();

		public bool hasReduiceAwakening;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasReduiceAwakening", true)]
		public DungeonEventDialogActionRewardReduceAwakening reduiceAwakening = new DungeonEventDialogActionRewardReduceAwakening();

		public bool hasResetAwakening;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasResetAwakening", true)]
		public DungeonEventDialogActionRewardResetAwakening resetAwakening = new DungeonEventDialogActionRewardResetAwakening();
		public bool hasInitiative;
		[SerializeField, Sirenix.OdinInspector.ShowIf("hasInitiative", true)]
		public DungeonEventDialogActionRewardNecronInitiative initiative = new DungeonEventDialogActionRewardNecronInitiative();
		#endregion

		#region override

		/// <summary>
		/// An iterator: the flags are read when the sequence is enumerated, not when GetActions is
		/// called, so changing a flag in between changes the result. With only hasHeal and
		/// hasCognition set, the sequence is cognition then heal.
		/// </summary>
		public IEnumerable<DungeonEventDialogAction> GetActions()
		{
			if (hasBlueprint)
			{
				yield return blueprint;
			}
			if (hasCartography)
			{
				yield return cartography;
			}
			if (hasCognition)
			{
				yield return cognition;
			}
			if (hasDamage)
			{
				yield return damage;
			}
			if (hasDamageGroup)
			{
				yield return damageGroup;
			}
			if (hasData)
			{
				yield return data;
			}
			if (hasHeal)
			{
				yield return heal;
			}
			if (hasHealGroup)
			{
				yield return healGroup;
			}
			if (hasIncreaseAwakening)
			{
				yield return increaseAwakening;
			}
			if (hasReduiceAwakening)
			{
				yield return reduiceAwakening;
			}
			if (hasResetAwakening)
			{
				yield return resetAwakening;
			}
			if (hasInitiative)
			{
				yield return initiative;
			}
		}
		/// <summary>
		/// The bundle never acts by itself, and each yielded reward has its own GetTaskTrigger.
		/// </summary>
		public override ITaskDialogActionTrigger GetTaskTrigger()
		{
			return null;
		}

		/// <summary>
		/// -100 is lower than the -10 of the damage, heal, data and cognition rewards and the -40
		/// of the awakening increase.
		/// </summary>
		public override int GetPriorityLevel()
		{
			return -100;
		}
		public override TYPE GetActionType()
		{
			return TYPE.NEUTRAL;
		}

		public override Sprite GetEventActionRewardIcon()
		{
			return null;
		}
		public override string GetActionDescription()
		{
			return null;
		}
		#endregion
	}
}
