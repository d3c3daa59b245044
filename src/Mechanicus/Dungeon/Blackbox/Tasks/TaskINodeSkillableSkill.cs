/*
 * Abstract base for skill tasks on a skillable node: it holds the node and the skill and offers
 * coroutines that add or remove the skill's owner buffs on that node. Node and skill come either
 * from the constructor or, for instances built with the parameterless constructor, from Setup,
 * which must run before Execute.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using UnityEngine;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{

    public abstract class TaskINodeSkillableSkill : TaskItem<INodeSkillable>, ITaskNodeSkillableSkill
    {

        protected ISkill skill;

        protected TaskINodeSkillableSkill()
        {
        }

        protected TaskINodeSkillableSkill(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable)
        {
            this.skill = skill;
        }

        void ITaskNodeSkillable.Setup(INodeSkillable nodeSkillable, ISkill skill)
        {
            this.item = nodeSkillable;
            this.skill = skill;
        }
        ISkill ITaskNodeSkillable.GetSkill()
        {
            return this.skill;
        }

        protected virtual IEnumerator ApplyBuffs()
        {
            // Non-buffable nodes and skills without SkillBehaviourOwnerBuffable give an empty
            // sequence. Otherwise each buff is added in list order, and one TaskINodeBuffableAdd
            // finishes before the next starts.
            INodeBuffable iNodeBuffable = this.item as INodeBuffable;
            if (iNodeBuffable == null)
            {
                yield break;
            }

            SkillBehaviourOwnerBuffable skillOwnerBuffable = this.skill.Get<SkillBehaviourOwnerBuffable>();
            if (skillOwnerBuffable != null)
            {
                for (int i = 0; i < skillOwnerBuffable.buffs.Count; i++)
                {
                    Buff skillBuff = skillOwnerBuffable.buffs[i];

                    yield return this.Execute(new TaskINodeBuffableAdd(iNodeBuffable, skillBuff));
                }
            }
        }

        protected virtual IEnumerator RemoveBuffs()
        {
            INodeBuffable iNodeBuffable = this.item as INodeBuffable;
            if (iNodeBuffable == null)
            {
                yield break;
            }

            SkillBehaviourOwnerBuffable skillOwnerBuffable = this.skill.Get<SkillBehaviourOwnerBuffable>();
            if (skillOwnerBuffable != null)
            {
                for (int i = 0; i < skillOwnerBuffable.buffs.Count; i++)
                {
                    Buff skillBuff = skillOwnerBuffable.buffs[i];

                    // Removal matches by skill buff: every node buff returned by Gets(skillBuff)
                    // is removed, so one skill buff can remove several node buffs.
                    foreach (Buff buffToRemove in iNodeBuffable.GetBuffs().Gets(skillBuff))
                    {
                        yield return this.Execute(new TaskINodeBuffableRemove(iNodeBuffable, buffToRemove));
                    }
                }
            }
        }

        public override string ToString()
        {
            // Assumes item.Get() is a Unity Component; anything else makes the cast throw.
            return base.ToString() + " node: " + ((Component)this.item.Get()).gameObject.name + " skill: " + this.skill;
        }
    }
}
