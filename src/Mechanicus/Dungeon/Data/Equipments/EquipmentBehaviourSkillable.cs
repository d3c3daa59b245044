using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Skills the equipment gives its owner: its main skill (the weapon's attack, the tool's use)
    /// and any other. The skill instances are kept in the equipment's saved data, so the owner's
    /// skills and the equipment's stay the same objects, and binding the equipment again keeps
    /// them with their use data.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourSkillable : IEquipmentBehaviour
    {
        /// <summary>
        /// Saved skill instances of one equipment: the main skill first (when there is one), then
        /// the other skills in the asset's order.
        /// </summary>
        [Serializable]
        public class Data
        {
            public List<ISkill> skills = new List<ISkill>();
        }

        [SerializeField]
        private Skill mainSkill;

        [SerializeField]
        private List<Skill> skills = new List<Skill>();

        [NonSerialized]
        private IEquipment equipment;

        public Skill GetMainSkillRef()
        {
            return mainSkill;
        }

        /// <summary>
        /// The instance of the main skill, or null when the equipment has none.
        /// </summary>
        [CanBeNull]
        public ISkill GetMainSkill()
        {
            if (mainSkill == null)
            {
                return null;
            }

            List<ISkill> instances = GetInstances();
            return instances.Count > 0 ? instances[0] : null;
        }

        /// <summary>
        /// The skill assets in the order of the instances: main skill first.
        /// </summary>
        private List<Skill> GetRefSkills()
        {
            List<Skill> result = new List<Skill>();
            if (mainSkill != null)
            {
                result.Add(mainSkill);
            }

            if (skills != null)
            {
                foreach (Skill skill in skills)
                {
                    if (skill != null)
                    {
                        result.Add(skill);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The equipment's skill instances, built and bound to the equipment and its owner the
        /// first time they are asked for.
        /// </summary>
        private List<ISkill> GetInstances()
        {
            if (equipment == null)
            {
                return new List<ISkill>();
            }

            Data data = equipment.GetData<Data>();
            if (data == null)
            {
                equipment.GetDefaultData().AddData(typeof(Data));
                data = equipment.GetData<Data>();
            }

            if (data.skills == null)
            {
                data.skills = new List<ISkill>();
            }

            List<Skill> refSkills = GetRefSkills();
            if (!Matches(data.skills, refSkills))
            {
                data.skills = new List<ISkill>();
                foreach (Skill refSkill in refSkills)
                {
                    ISkill instance = new SkillInstance(refSkill, equipment.UseCache());
                    instance.Initialize(equipment, equipment.GetSkillable());
                    data.skills.Add(instance);
                }
            }

            return data.skills;
        }

        /// <summary>
        /// Whether the kept instances are built from these assets, in this order (a machine spirit
        /// variant counts as its base skill).
        /// </summary>
        private static bool Matches(List<ISkill> instances, List<Skill> refSkills)
        {
            if (instances.Count != refSkills.Count)
            {
                return false;
            }

            for (int i = 0; i < instances.Count; i++)
            {
                if (instances[i] == null)
                {
                    return false;
                }

                Skill current = instances[i].GetRefSkill();
                if (current == refSkills[i])
                {
                    continue;
                }

                SkillBehaviourMachineSpirit machineSpirit = instances[i].Get<SkillBehaviourMachineSpirit>();
                if (machineSpirit == null || machineSpirit.GetBaseSkill() != refSkills[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the skills of a fresh equipment, or keeps those it already has.
        /// </summary>
        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            this.equipment = equipment;
            GetInstances();
        }

        /// <summary>
        /// A loaded equipment keeps its saved skills.
        /// </summary>
        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
            this.equipment = equipment;
        }

        Type IEquipmentBehaviour.GetDataType()
        {
            return typeof(Data);
        }

        IEnumerable<ISkill> IEquipmentBehaviour.GetAdditionalSkills()
        {
            foreach (ISkill skill in GetInstances())
            {
                yield return skill;
            }
        }
    }
}
