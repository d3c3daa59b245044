using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Lets the battle react to what just happened, then brings the objectives up to date:
	/// - SPAWN: units just brought onto the battlefield run their spawn buffs, and get what their
	///   side's buffs give its units;
	/// - KILL: the unit about to die runs its death buffs, and its killer (the unit, then its
	///   player) runs its kill buffs;
	/// - AFTER_ACTION and DEFAULT: only the objectives are checked.
	/// </summary>
	public class TaskBattleGlobalRefresh : Task, ITaskInstant
	{
		public enum STATE
		{
			DEFAULT,
			SPAWN,
			KILL,
			AFTER_ACTION
		}

		private STATE state;

		private List<INode> spawned = new List<INode>();

		private INodeSkillable killer;

		private INodeDestroyable killed;

		public TaskBattleGlobalRefresh() : this(STATE.DEFAULT)
		{
		}

		public TaskBattleGlobalRefresh(STATE state)
		{
			this.state = state;
		}

		/// <summary>
		/// The units just brought onto the battlefield.
		/// </summary>
		public TaskBattleGlobalRefresh SetSpawn(List<INode> nodes)
		{
			this.state = STATE.SPAWN;
			this.spawned = nodes != null ? new List<INode>(nodes) : new List<INode>();
			return this;
		}

		/// <summary>
		/// The unit about to die and the one that killed it (null when no unit did).
		/// </summary>
		public TaskBattleGlobalRefresh SetKill(INodeSkillable killer, INodeDestroyable killed)
		{
			this.state = STATE.KILL;
			this.killer = killer;
			this.killed = killed;
			return this;
		}

		public override IEnumerator Execute()
		{
			switch (state)
			{
				case STATE.SPAWN:
					yield return Spawn();
					break;
				case STATE.KILL:
					yield return Kill();
					break;
			}

			yield return Execute(new TaskBattleObjectivesCheck(false));
			yield return Execute(new TaskBattleObjectivesRefresh());
		}

		private IEnumerator Spawn()
		{
			foreach (INode node in spawned)
			{
				INodeBuffable nodeBuffable = node as INodeBuffable;
				if (nodeBuffable == null || nodeBuffable.GetBuffs() == null)
				{
					continue;
				}

				// Copied first: a spawn task may add or remove buffs.
				foreach (IBuffTriggerSpawn buff in nodeBuffable.GetBuffs().Gets<IBuffTriggerSpawn>().ToList())
				{
					ITaskBuff task = buff.GetTask();
					if (task == null)
					{
						continue;
					}

					task.SetNodeBuffable(nodeBuffable);
					task.SetBuff(buff as Buff);
					yield return Execute(task);
				}

				yield return SideBuffs(nodeBuffable);
			}
		}

		/// <summary>
		/// A unit entering the battle gets what its side's buffs (canticles, dungeon modifiers)
		/// gave the units already in play when they were added: their add triggers run for it.
		/// </summary>
		private IEnumerator SideBuffs(INodeBuffable nodeBuffable)
		{
			INodeBuffable side = nodeBuffable.GetNodePlayer();
			if (side == null || ReferenceEquals(side, nodeBuffable) || side.GetBuffs() == null)
			{
				yield break;
			}

			foreach (BuffPlayer buff in side.GetBuffs().Gets<BuffPlayer>().ToList())
			{
				IBuffTriggerAdd buffTriggerAdd = buff as IBuffTriggerAdd;
				ITaskBuff task = buff is BuffPlayerOnly || buffTriggerAdd == null ? null : buffTriggerAdd.GetTask();
				if (task == null)
				{
					continue;
				}

				task.SetNodeBuffable(nodeBuffable);
				task.SetBuff(buff);
				yield return Execute(task);
			}
		}

		private IEnumerator Kill()
		{
			INodeBuffable killedBuffable = killed as INodeBuffable;
			if (killedBuffable != null && killedBuffable.GetBuffs() != null)
			{
				foreach (IBuffTriggerDie buff in killedBuffable.GetBuffs().Gets<IBuffTriggerDie>().ToList())
				{
					ITaskBuff task = buff.GetTask();
					if (task == null)
					{
						continue;
					}

					task.SetNodeBuffable(killedBuffable);
					task.SetBuff(buff as Buff);
					yield return Execute(task);
				}
			}

			if (killer == null)
			{
				yield break;
			}

			yield return KillBuffs(killer as INodeBuffable);

			// The buffs of the killer's side (canticles, dungeon modifiers) count the kill too.
			NodePlayer nodePlayer = killer.GetNodePlayer();
			if (nodePlayer != null && !ReferenceEquals(nodePlayer, killer))
			{
				yield return KillBuffs(nodePlayer);
			}
		}

		private IEnumerator KillBuffs(INodeBuffable nodeBuffable)
		{
			if (nodeBuffable == null || nodeBuffable.GetBuffs() == null)
			{
				yield break;
			}

			foreach (IBuffTriggerKill buff in nodeBuffable.GetBuffs().Gets<IBuffTriggerKill>().ToList())
			{
				ITaskBuffKill task = buff.GetTask();
				if (task == null)
				{
					continue;
				}

				task.SetNodeBuffable(nodeBuffable);
				task.SetBuff(buff as Buff);
				task.SetTarget(killed);
				yield return Execute(task);
			}
		}

		protected override string AddToStringInfo()
		{
			return "state: " + state;
		}
	}
}
