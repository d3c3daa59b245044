using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node that can be hit, killed and possibly revived. The "WhenInit" values are read once,
	/// when its life is first built.
	/// </summary>
	public interface INodeDestroyable : INodePlayable
	{
		string GetName();

		EntityLife GetLife();

		int GetRandomHpDamageWhenInit();

		int GetArmorWhenInit();

		EntityControllableDataBase.ARMOR_TYPE GetArmorTypeWhenInit();

		bool IsDestroyable();

		bool IsReviveable();

		bool IsMetalic();

		bool HasBlood();

		void Revive();

		void Die();

		bool CanDespawn();

		int GetRevivedTimes();

		/// <summary>
		/// Turns left before a knocked-out unit revives.
		/// </summary>
		int ReviveCountdown { get; set; }

		IEnumerable<Transform> GetHitPoints();

		Transform GetDefaultHitPoint();

		/// <summary>
		/// Null when the node has no own disintegration task.
		/// </summary>
		ITaskINodeDestroyable GetTaskDisintegrated();

		ActionINodeDestroyableKilled GetActionKill();

		ActionINodeDestroyableDisintegrate GetActionDisintegrate();
	}
}
