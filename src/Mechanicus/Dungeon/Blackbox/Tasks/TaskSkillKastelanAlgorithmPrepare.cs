/*
 * Kastelan algorithm preparation reuses the single-target attack preparation of its base class
 * unchanged, and both constructors only forward to it.
 */
using ZenveVik.Engine3D;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillKastelanAlgorithmPrepare : TaskSkillAttackSingleTargetPrepare
    {
        public TaskSkillKastelanAlgorithmPrepare()
        {
        }

        public TaskSkillKastelanAlgorithmPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable,
            skill)
        {
        }
    }
}
