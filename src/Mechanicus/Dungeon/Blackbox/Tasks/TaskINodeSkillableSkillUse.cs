/*
 * Applies the effects of using a skill once its counts and cost are known. It records the use,
 * spends tactical points and runs the equipment use, in that order, and each step is gated by its
 * own flag or value. Every input comes from the constructor; the parameterless constructor leaves
 * the fields at their defaults.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Equipments;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeSkillableSkillUse : TaskINodeSkillableSkill
    {
        protected float nbUse;
        protected int nbUseInTurn;
        protected int nbUseTotal;
        protected int tacticalPoint;

        private bool displayVfxSpendTacticalPoint;
        private bool useSkill;
        private bool useEquipment;
        private int nbUseEquipment;

        public TaskINodeSkillableSkillUse()
        {
        }

        public TaskINodeSkillableSkillUse(INodeSkillable nodeSkillable, ISkill skill, float nbUse, int nbUseInTurn, int nbUseTotal, int tacticalPoint, bool displayVfxSpendTacticalPoint, bool useSkill, bool useEquipment, int nbUseEquipment ) : base(nodeSkillable, skill)
        {
            this.nbUse = nbUse;
            this.nbUseInTurn = nbUseInTurn;
            this.nbUseTotal = nbUseTotal;
            this.tacticalPoint = tacticalPoint;

            this.displayVfxSpendTacticalPoint = displayVfxSpendTacticalPoint;
            this.useSkill = useSkill;
            this.useEquipment = useEquipment;
            this.nbUseEquipment = nbUseEquipment;
        }

        public override IEnumerator Execute()
        {
            // In room test mode with infiniteTurn set on the test room, Mechanicus units skip
            // recording both skill use and equipment use. Tactical points are still spent if the
            // cost is nonzero.
            if(DungeonManager.testMod == DungeonManager.TEST_MOD.ROOM
                && this.item.GetPlayer().Faction.type == Faction.TYPE.MECHANICUS
                && BattleManager.room.GetComponent<RoomTest>().infiniteTurn)
            {
                this.useSkill = false;
                this.useEquipment = false;
            }

            if (this.useSkill)
            {
                yield return this.UseSkill();
            }

            // Checked for any nonzero amount, so a cost of 0 adds no spend action.
            if (this.tacticalPoint != 0)
            {
                this.AddAction(new ActionNodePlayerTacticalPointSpend(
                    this.item.GetNodePlayer(),
                    this.item,
                    this.tacticalPoint,
                    this.displayVfxSpendTacticalPoint
                    ));
            }

            if (this.useEquipment)
            {
                yield return this.UseEquipment();
            }
        }

        protected virtual IEnumerator UseSkill()
        {
            this.AddAction(new ActionINodeSkillableUse(this.item, this.skill, this.nbUse, this.nbUseInTurn, this.nbUseTotal));

            // The skill must have SkillBehaviourType, or this line throws. ACTION skills on
            // controllable nodes also add ActionINodeControllableActionDo; other nodes get only
            // the use action.
            if (this.skill.Get<SkillBehaviourType>().Is(SkillBehaviourType.TYPE.ACTION))
            {
                INodeControllable nodeControllable = this.item as INodeControllable;
                if (nodeControllable != null)
                {
                    this.AddAction(new ActionINodeControllableActionDo(nodeControllable));
                }
            }

            yield break;
        }

        protected virtual IEnumerator UseEquipment()
        {
            // Passes the equipment use count given by the caller, which is 0 for uses covered by
            // BuffMultiTask.
            yield return this.Execute(new TaskIEquipmentUse(this.skill.GetEquipment(), this.skill, this.nbUseEquipment));
        }

        protected override string AddToStringInfo()
        {
            // Adds the node, the skill and the skill's reference skill to the task's string form.
            return this.item + " " + this.skill + " " + this.skill.GetRefSkill();
        }
    }
}
