/*
 * Applies a buff to a buffable node. Players get the add action directly. Other nodes must first
 * pass an availability check, a targeting check and an optional chance roll. Any existing
 * singleton copies are then removed, and a conditional check must pass. After the add action runs,
 * timeline-turn buffs get a timeline entity inserted into the turn order. Buffs with an add
 * trigger then run their trigger task against the same node and buff.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskINodeBuffableAdd : TaskINodeBuffable
	{
		private Buff buff;
	    /// <summary>
	    /// Copied from the add action right after AddAction; stays null when Execute stops earlier
	    /// or takes the player path.
	    /// </summary>
	    public Buff generatedBuff;
	    private bool disableTimelineBuff;

	    public TaskINodeBuffableAdd(INodeBuffable nodeBuffable, Buff buff) : base(nodeBuffable)
	    {
	        this.buff = buff;
	    }

	    /// <summary>
	    /// Returns this for chaining, and stops TimelineBuff from inserting a turn entity for this
	    /// add.
	    /// </summary>
	    public TaskINodeBuffableAdd DisableTimelineBuff()
	    {
	        this.disableTimelineBuff = true;
            return this;
        }

        public override IEnumerator Execute()
		{
			var nodePlayer = nodeBuffable as NodePlayer;
		    if (nodePlayer != null)
		    {
		        // Players skip every check below, including the chance roll, the singleton
		        // removal, the timeline entity and the trigger task.
		        yield return AddNodePlayerBuff(nodePlayer);
                yield break;
            }

		    if (!SearchNodeConstraints.IsAvailable(this.nodeBuffable.Get()))
		    {
		        yield break;
		    }

		    if (!this.buff.CanTarget(this.nodeBuffable))
		    {
		        yield break;
            }

		    if (this.buff.hasAddPercent)
		    {
		        // Range(0, 100) yields 0 to 99, and only values above percentAdd abort. For
		        // example, with percentAdd 30 the values 0 to 30 pass, a 31 in 100 chance.
		        int value = UnityEngine.Random.Range(0, 100);
		        if (value > this.buff.percentAdd)
		        {
		            yield break;
                }
		    }

		    // For singleton buffs, every existing instance matching this buff is removed through
		    // its own remove task before the new one is added.
		    if (this.nodeBuffable.GetBuffs().IsSingleton(this.buff))
		    {
		        foreach (var buffToRemove in this.nodeBuffable.GetBuffs().Gets(this.buff))
		        {
		            yield return Execute(new TaskINodeBuffableRemove(this.nodeBuffable, buffToRemove));
		        } 
		    }

		    var newBuff = this.buff;
		    if (newBuff is IBuffConditionnal && ((IBuffConditionnal)newBuff).ShouldApply(this.nodeBuffable) == false)
            {
                yield break;
            }

		    var act = new ActionINodeBuffableAdd(this.nodeBuffable, newBuff);
			this.AddAction(act);
			// Read after AddAction, so TimelineBuff below sees the buff the action produced.
			this.generatedBuff = act.generatedBuff;

		    if (this.buff.decreaseBehaviour == Buff.DECREASE_BEHAVIOUR.TIMELINE_TURN)
		    {
		        yield return this.TimelineBuff();
		    }

			var buffTriggerAdd = newBuff as IBuffTriggerAdd;
		    if (buffTriggerAdd != null)
		    {
		        var task = buffTriggerAdd.GetTask();
		        if (task != null)
		        {
		            task.SetNodeBuffable(this.nodeBuffable);
                    task.SetBuff(newBuff);
		            yield return Execute(task);
		        }
		    }
        }

        /// <summary>
        /// Records only the add action; generatedBuff stays unset, so no timeline entity or trigger
        /// task follows.
        /// </summary>
        private IEnumerator AddNodePlayerBuff(NodePlayer nodePlayer)
        {
            this.AddAction(new ActionINodeBuffableAdd(nodePlayer, this.buff));
            yield break;
        }

        /// <summary>
        /// Inserts a timeline-buff entity before the node's first turn entity, carrying that
        /// entity's initiative and the buff's turn count; nothing happens when there is no
        /// generated buff, the node is not controllable, or it has no turn entities.
        /// </summary>
        private IEnumerator TimelineBuff()
        {
            if (!this.disableTimelineBuff)
            {
                var nodeControllable = this.nodeBuffable as INodeControllable;
                if (this.generatedBuff != null && nodeControllable != null)
                {
                    var turnEntities = BattleManager.TurnManager.GetTurnEntities(nodeControllable);
                    if (turnEntities != null && turnEntities.Any())
                    {
                        ITurnEntity turnEntity = turnEntities.First();
                        var initiative = turnEntity.GetInitiative();
                        var nbTurn = this.buff.nbTurn;
                        // A delayed entity is replaced by the end-of-turn entity, and the
                        // initiative becomes one more than that entity's
                        // GetInitiative(int.MaxValue).
                        if (turnEntity.IsDelayed)
                        {
                            turnEntity = BattleManager.TurnManager.GetTurnEntityEndTurn();
                            initiative = turnEntity.GetInitiative(int.MaxValue) + 1;
                        }
                        var turnEntityTimelineBuff = new TurnEntityTimelineBuff(this.nodeBuffable, this.generatedBuff, initiative, nbTurn);
                        this.AddAction(new ActionTurnEntityAddBefore(BattleManager.TurnManager, turnEntityTimelineBuff, turnEntity));
                    }
                }
            }
            yield break;
        }
    }
}
