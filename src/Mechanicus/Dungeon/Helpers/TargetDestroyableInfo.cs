using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// One target found for a skill: who aims at whom from which grid node, the points of the
    /// target that can be hit, and the damage entries the hit is built from. Damage comes from
    /// the researcher's values unless OverrideDamages replaced it.
    /// </summary>
    public class TargetDestroyableInfo
    {
        private readonly INodeSkillable source;
        private readonly INodeDestroyable target;

        /// <summary>
        /// Offsets from the target's centre; Vector3.zero is the centre itself.
        /// </summary>
        private readonly List<Vector3> targetPoints;

        private ITargetResearcher researcher;
        private List<IHitInfoDamage> overrideDamages;

        /// <summary>
        /// Aims from the source's current grid node at the target's centre.
        /// </summary>
        public TargetDestroyableInfo(INodeSkillable source, INodeDestroyable target)
            : this(source, source != null ? source.GridNode : null, target, new List<Vector3> { Vector3.zero })
        {
        }

        public TargetDestroyableInfo(INodeSkillable source, GridNode originNode, INodeDestroyable target, List<Vector3> targetPoints)
        {
            this.source = source;
            this.target = target;
            this.targetPoints = targetPoints ?? new List<Vector3>();
            if (this.targetPoints.Count == 0)
            {
                this.targetPoints.Add(Vector3.zero);
            }
        }

        public INodeSkillable GetSource()
        {
            return source;
        }

        /// <summary>
        /// The unit aiming, null for damage with no attacker (e.g. a buff hurting its bearer).
        /// </summary>
        public INodeSkillable Source
        {
            get { return source; }
        }

        public INodeDestroyable GetTarget()
        {
            return target;
        }

        /// <summary>
        /// World position of the first point of the target, e.g. where an impact effect plays.
        /// </summary>
        public Vector3 GetTargetPoint()
        {
            Vector3 center = target != null ? target.GetCenterPosition() : Vector3.zero;
            return center + targetPoints[0];
        }

        public TargetDestroyableInfo SetResearcher(ITargetResearcher researcher)
        {
            this.researcher = researcher;
            return this;
        }

        /// <summary>
        /// Replaces the researcher's values with fixed damage entries, e.g. a buff's flat damage.
        /// </summary>
        public TargetDestroyableInfo OverrideDamages(List<IHitInfoDamage> damages)
        {
            overrideDamages = damages;
            return this;
        }

        public bool HasOverrideDamages()
        {
            return overrideDamages != null;
        }

        /// <summary>
        /// The values of the researcher, empty without one.
        /// </summary>
        public List<SkillBehaviourTargetInfoValue> GetValues()
        {
            if (researcher == null || researcher.GetValues() == null)
            {
                return new List<SkillBehaviourTargetInfoValue>();
            }

            return researcher.GetValues();
        }

        /// <summary>
        /// The overriding entries when set, else one entry per researcher value with the value's
        /// range and damage kind.
        /// </summary>
        public List<IHitInfoDamage> GetDamages()
        {
            if (overrideDamages != null)
            {
                return overrideDamages;
            }

            List<IHitInfoDamage> damages = new List<IHitInfoDamage>();
            foreach (SkillBehaviourTargetInfoValue value in GetValues())
            {
                if (value == null)
                {
                    continue;
                }

                damages.Add(new HitInfoDamage(value.GetValue().Min, value.GetValue().Max, value.GetDamageType()));
            }

            return damages;
        }
    }
}
