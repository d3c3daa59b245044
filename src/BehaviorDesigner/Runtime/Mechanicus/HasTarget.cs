/*
 * Base condition task that, on each start, looks up the unit's skill matching skillTag and empties
 * targetActions so subclasses refill it on every run. sharedTargetActionSelected carries the
 * action picked elsewhere in the tree for subclasses to check against.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Skills;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    public abstract class HasTarget : ConditionalINodeSkillable
    {
        public SharedTargetAction sharedTargetActionSelected;
        public SkillBehaviourTag.TAG skillTag;
        protected ISkill skill;
        protected readonly List<TargetAction> targetActions = new List<TargetAction>();

        public override void OnStart () {
            base.OnStart ();
            skill = nodeSkillable.GetSkills ().Get (skillTag);
            targetActions.Clear ();
        }
    }
}
