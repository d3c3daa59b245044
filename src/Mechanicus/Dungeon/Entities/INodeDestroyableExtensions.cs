using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using ZenveVik.Utils;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Scan state and damage previews of destroyable nodes. A node is scanned once its health has
	/// been revealed; the Mechanicus side, and nodes that never hide their health, always count
	/// as scanned.
	/// </summary>
	public static class INodeDestroyableExtensions
	{
		private const string UNKNOWN_DAMAGES_TEXT = "?";

		public static bool IsScanned(INodeDestroyable nodeDestroyable)
		{
			if (nodeDestroyable == null)
			{
				return false;
			}
			if (IsMechanicusSide(nodeDestroyable))
			{
				return true;
			}
			INodeNoospherable nodeNoospherable = nodeDestroyable as INodeNoospherable;
			if (nodeNoospherable == null)
			{
				return true;
			}
			return nodeNoospherable.HasBeenInMainNoosphere;
		}

		/// <summary>
		/// Only a living, destroyable enemy whose health is still hidden can be scanned, and a
		/// scan-blocking buff prevents it.
		/// </summary>
		public static bool IsScannable(this INodeDestroyable nodeDestroyable)
		{
			if (nodeDestroyable == null || !nodeDestroyable.IsDestroyable())
			{
				return false;
			}
			if (IsScanned(nodeDestroyable))
			{
				return false;
			}
			EntityLife life = nodeDestroyable.GetLife();
			if (life == null || life.IsDead())
			{
				return false;
			}
			INodeBuffable nodeBuffable = nodeDestroyable as INodeBuffable;
			if (nodeBuffable != null && nodeBuffable.GetBuffs() != null && nodeBuffable.GetBuffs().Get<BuffDisableScan>() != null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Health the node would lose to the value. Armour of the damage's kind absorbs first:
		/// 4-6 physical damage against 2 physical armour gives 2-4.
		/// </summary>
		public static ValueRangeInt GetPredictedDamages(this INodeDestroyable nodeDestroyable, DamageConstant.DAMAGE_TYPE damageType, SkillBehaviourTargetInfoValue targetValue)
		{
			if (targetValue == null || damageType == DamageConstant.DAMAGE_TYPE.NONE)
			{
				return new ValueRangeInt(0, 0);
			}

			ValueRangeInt value = targetValue.GetValue();
			int armor = 0;
			EntityLife.TYPE? armorType = DamageConstant.GetArmor(damageType);
			EntityLife life = nodeDestroyable.GetLife();
			if (armorType.HasValue && life != null)
			{
				armor = life.Get(armorType.Value);
			}

			return new ValueRangeInt(Mathf.Max(0, value.Min - armor), Mathf.Max(0, value.Max - armor));
		}

		/// <summary>
		/// "2-4", or "?" when no prediction may be shown, as for an unscanned target.
		/// </summary>
		public static string GetPredictedDamagesText(this INodeDestroyable nodeDestroyable, ValueRangeInt damages)
		{
			if (damages == null)
			{
				return UNKNOWN_DAMAGES_TEXT;
			}
			return damages.GetText();
		}

		/// <summary>
		/// True when even the lowest predicted damage takes the remaining health.
		/// </summary>
		public static bool GetPredictedDeath(this INodeDestroyable nodeDestroyable, ValueRangeInt damages)
		{
			if (damages == null || nodeDestroyable == null)
			{
				return false;
			}
			EntityLife life = nodeDestroyable.GetLife();
			if (life == null)
			{
				return false;
			}
			return damages.Min >= life.Get(EntityLife.TYPE.HEALTH);
		}

		private static bool IsMechanicusSide(INodeDestroyable nodeDestroyable)
		{
			Player player = nodeDestroyable.GetPlayer();
			return player != null && player.Faction != null && player.Faction.type == Faction.TYPE.MECHANICUS;
		}
	}
}
