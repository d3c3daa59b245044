/*
 * Finishes a hit when its target is dead, or without that check when SetForceSkill was called.
 * Revivable techpriests, Xenarite techpriests and Xenarite bosses are knocked out through
 * dedicated paths. Every other target gets a battle refresh, a killed action, removal of all its
 * buffs and a life update. It is then knocked out if revivable and not hit critically, or
 * disintegrated otherwise. Each path raises the static OnExecute event with the hit info, and
 * every path except disintegration ends by refreshing the killer node's state.
 */
using System;
using System.Collections;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon
{
	namespace Blackbox
	{
		namespace Tasks
		{
			public class TaskINodeSkillableKill : TaskItem<INodePlayer>
			{
				private IHitInfo hitInfo;

				private bool forceKill;

				/// <summary>
				/// Static, so handlers hear kills from every instance. It is raised after the life
				/// update and before knockout or disintegration.
				/// </summary>
				public static event Action<IHitInfo> OnExecute;

				public TaskINodeSkillableKill(INodePlayer nodeKiller, IHitInfo hitInfo)
					: base(nodeKiller)
				{
					this.hitInfo = hitInfo;
				}

				/// <summary>
				/// Sets forceKill so Execute calls Kill without checking whether the target is
				/// dead. Returns this for chaining.
				/// </summary>
				public TaskINodeSkillableKill SetForceSkill()
				{
					forceKill = true;
					return this;
				}

				public override IEnumerator Execute()
				{
					if (forceKill)
					{
						yield return Kill();
					}
					else if (SearchINodeDestroyableConstraints.Dead(hitInfo.GetInfo().GetTarget()))
					{
						yield return Kill();
					}
				}

				private IEnumerator Kill()
				{
					INodeDestroyable nodeDestroyable = hitInfo.GetInfo().GetTarget();
					// The checks run in order, so a target matching more than one revivable kind
					// takes the first matching path.
					if (nodeDestroyable.IsTechpriest() && nodeDestroyable.IsReviveable())
					{
						yield return KillRevivableTechpriest(nodeDestroyable);
						yield return End(true);
					}
					else if (nodeDestroyable.IsXenariteTechpriest() && nodeDestroyable.IsReviveable())
					{
						yield return KillRevivableTechpriest(nodeDestroyable);
						yield return End(true);
					}
					else if (nodeDestroyable.IsXenariteBoss() && nodeDestroyable.IsReviveable())
					{
						yield return KillRevivableXenariteBoss(nodeDestroyable);
						yield return End(true);
					}
					else
					{
						yield return Execute(new TaskBattleGlobalRefresh().SetKill(hitInfo.GetInfo().Source, nodeDestroyable));
						AddAction(new ActionINodeDestroyableKilledFactory(nodeDestroyable));
						// Each buff is removed through its own task, passing that buff's instance
						// number.
						if (nodeDestroyable is INodeBuffable)
						{
							foreach (Buff buff in (nodeDestroyable as INodeBuffable).GetBuffs().Gets())
							{
								yield return Execute(new TaskINodeBuffableRemove(nodeDestroyable as INodeBuffable, buff, buff.instanceNumber));
							}
						}
						yield return Execute(new TaskINodeDestroyableUpdateLife(nodeDestroyable));
						if (TaskINodeSkillableKill.OnExecute != null)
						{
							TaskINodeSkillableKill.OnExecute(hitInfo);
						}
						// A revivable target is knocked out rather than disintegrated unless the
						// hit was critical. A critical hit sends even a revivable target to
						// disintegration.
						if (nodeDestroyable.IsReviveable() && hitInfo.GetHitType() != DamageConstant.HIT_TYPE.HIT_CRITICAL)
						{
							yield return Execute(new TaskINodeDestroyableKnockOut(nodeDestroyable));
							yield return End(true);
						}
						else
						{
							// The 0.2-second wait is queued before disintegration, and End(false)
							// skips the killer refresh.
							AppendStep(new StepWait(0.2f));
							yield return Execute(new TaskINodeDestroyableDisintegrate(nodeDestroyable, item));
							yield return End(false);
						}
					}
				}

				private IEnumerator KillRevivableTechpriest(INodeDestroyable nodeDestroyable)
				{
					yield return Execute(new TaskBattleGlobalRefresh().SetKill(hitInfo.GetInfo().Source, nodeDestroyable));
					AddAction(new ActionINodeDestroyableKilledTechpriestRevivable(nodeDestroyable));
					yield return Execute(new TaskINodeDestroyableUpdateLife(nodeDestroyable));
					if (TaskINodeSkillableKill.OnExecute != null)
					{
						TaskINodeSkillableKill.OnExecute(hitInfo);
					}
					yield return Execute(new TaskINodeDestroyableKnockOut(nodeDestroyable));
				}

				private IEnumerator KillRevivableXenariteBoss(INodeDestroyable nodeDestroyable)
				{
					// Unlike the techpriest path, no battle refresh task runs before the killed
					// action here.
					AddAction(new ActionINodeDestroyableKilledTechpriestRevivable(nodeDestroyable));
					yield return Execute(new TaskINodeDestroyableUpdateLife(nodeDestroyable));
					if (TaskINodeSkillableKill.OnExecute != null)
					{
						TaskINodeSkillableKill.OnExecute(hitInfo);
					}
					yield return Execute(new TaskINodeDestroyableKnockOut(nodeDestroyable));
					// After knockout, a buffable boss gets the reanimation protocol task, given
					// its BuffReanimationProtocolBeginTurn buff and the boss itself.
					if (nodeDestroyable is INodeBuffable)
					{
						ITaskBuff task = new TaskBuffReanimationProtocol();
						task.SetBuff((nodeDestroyable as INodeBuffable).GetBuffs().Get<BuffReanimationProtocolBeginTurn>());
						task.SetNodeBuffable(nodeDestroyable as INodeBuffable);
						yield return Execute(task);
					}
				}

				private IEnumerator End(bool refresh)
				{
					if (refresh)
					{
						// Refreshes the killer node held by this task, not the target.
						yield return Execute(new TaskNodeRefreshState(item.Get(), true, false));
					}
				}
			}
		}
	}
}
