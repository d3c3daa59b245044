/*
 * Runtime copy of an Equipment definition that owns its own behaviour objects, per-behaviour data,
 * attribute modifiers and usability info. The constructor copies the definition's behaviours and
 * registers their data types. After that, Initialize (for new equipment) or Load (for restored
 * equipment) must be called with the owning skillable, which links the behaviours and data to this
 * instance. With caching on, every cached instance of the same Equipment shares its behaviour
 * copies through a static dictionary.
 */
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    public class EquipmentInstance : IEquipment, IAttributable
    {
        [SerializeField]
        [ShowInInspector]
        private Equipment refEquipment;

        /// <summary>
        /// When true, behaviours come from the shared static cache instead of private copies. Their
        /// internal state is then common to all cached instances of the same Equipment.
        /// </summary>
        private bool useCache;
        private EquipmentBehaviourContainer behaviours;
        private ISkillable skillable;
        private INodeSkillable nodeSkillable;

        [SerializeField]
        private AttributeModifierContainer skillsAttributeModifierContainer;

        [ShowInInspector]
        [HideInEditorMode]
        [SerializeField]
        private EquipmentData data;

        [ShowInInspector]
        [SerializeField]
        private IEquipmentInfo info;

        public EquipmentInstance(Equipment equipment, bool useCache = false)
        {
            refEquipment = equipment;
            this.useCache = useCache;
            skillsAttributeModifierContainer = new AttributeModifierContainer();
            data = new EquipmentData();
            // Info starts as the default rule set, and SetupBehaviours links it back to this
            // instance.
            info = new EquipmentInfoDefault();
            SetupBehaviours(false);
        }

        [ShowInInspector]
        public string ShowHashCode { get { return GetHashCode().ToString(); } }

        private void SetupBehaviours(bool isLoading)
        {
            // Replaces any previous container, so calling this again, as Load does, discards the
            // behaviours the constructor built.
            behaviours = new EquipmentBehaviourContainer();
            foreach (IEquipmentBehaviour equipmentBehaviour in refEquipment.GetBehaviours())
            {
                AddBehaviour(equipmentBehaviour, isLoading);
            }

            info.SetEquipment(this);
        }

        private void AddBehaviour(IEquipmentBehaviour equipmentBehaviour, bool isLoading)
        {
            if (equipmentBehaviour == null)
            {
                return;
            }

            if (useCache)
            {
                // The cache list for this Equipment is created on first use and stays in the
                // static dictionary for the rest of the process.
                if (!cachedEquipmentEmptyBehaviors.TryGetValue(refEquipment, out List<IEquipmentBehaviour> cachedBehaviours))
                {
                    cachedBehaviours = new List<IEquipmentBehaviour>();
                    cachedEquipmentEmptyBehaviors.Add(refEquipment, cachedBehaviours);
                }

                //Find existing instance for behaviour
                IEquipmentBehaviour typedCachedBehaviour = null;
                foreach (IEquipmentBehaviour item in cachedBehaviours)
                {
                    //Class need to be exactly the same (no inheritance)!!
                    if (equipmentBehaviour.GetType() == item.GetType())
                    {
                        typedCachedBehaviour = item;
                        break;
                    }
                }

                //Create new instance
                if (typedCachedBehaviour == null)
                {
                    // For the first behaviour of this exact type for this Equipment, a deep copy
                    // made through Odin serialization goes into the cache, and later cached
                    // instances reuse it.
                    typedCachedBehaviour = SerializationUtility.CreateCopy(equipmentBehaviour) as IEquipmentBehaviour;
                    cachedBehaviours.Add(typedCachedBehaviour);
                }

                behaviours.Add(typedCachedBehaviour);
            }
            else
            {
                // An uncached instance gets a deep copy of its own, so changing it does not touch
                // the definition.
                behaviours.Add(SerializationUtility.CreateCopy(equipmentBehaviour) as IEquipmentBehaviour);
            }

            // When loading, the data container already holds restored entries. Only a fresh
            // instance registers a data slot for the behaviour's data type.
            if (!isLoading)
            {
                data.AddData(equipmentBehaviour.GetDataType());
            }
        }

        /// <summary>
        /// Behaviours are initialised before the data container, and each receives this instance.
        /// nodeSkillable is null when the skillable is not an INodeSkillable.
        /// </summary>
        private void Initialize([NotNull] ISkillable skillable)
        {
            this.skillable = skillable;
            nodeSkillable = skillable as INodeSkillable;
            foreach (IEquipmentBehaviour behaviour in behaviours.Gets())
            {
                behaviour.Initialize(this);
            }

            data.Initialize(this);
        }

        private void Load([NotNull] ISkillable skillable)
        {
            // Rebuilds the behaviours with isLoading set to true so the restored data keeps its
            // entries, then loads the behaviours before the data.
            SetupBehaviours(true);
            this.skillable = skillable;
            nodeSkillable = skillable as INodeSkillable;
            foreach (IEquipmentBehaviour behaviour in behaviours.Gets())
            {
                behaviour.Load(this);
            }

            data.Load(this);
        }

        AttributeModifierContainer IAttributable.GetAttributes()
        {
            return skillsAttributeModifierContainer;
        }

        Equipment IEquipment.GetRefEquipment()
        {
            return refEquipment;
        }

        bool IEquipment.UseCache()
        {
            return useCache;
        }

        void IEquipment.Load(ISkillable skillable)
        {
            Load(skillable);
        }

        void IEquipment.Initialize(ISkillable skillable)
        {
            Initialize(skillable);
        }

        ISkillable IEquipment.GetSkillable()
        {
            return skillable;
        }

        INodeSkillable IEquipment.GetNodeSkillable()
        {
            return nodeSkillable;
        }

        int IEquipment.GetRemainingUseInTurn()
        {
            // Limit minus the uses made this turn. For unlimited equipment this is int.MaxValue
            // minus that count.
            return ((IEquipment)this).GetLimitUseInTurn() - data.nbUseInTurn;
        }

        int IEquipment.GetLimitUseInTurn()
        {
            // Requires the attributable behaviour to be present. A missing or zero limit attribute
            // means unlimited and returns int.MaxValue. Otherwise each
            // BuffEquipmentLimitUsePerTurn on a buffable owner adds its toAdd: a base of 2 plus
            // one buff of 1 gives 3.
            AttributeSkillLimitUseInTurn attributeSkillLimitUseInTurn = behaviours.Get<EquipmentBehaviourAttributable>().GetAttributes().Get<AttributeSkillLimitUseInTurn>();
            if (attributeSkillLimitUseInTurn == null || (int)attributeSkillLimitUseInTurn.GetValue(null) == 0)
            {
                return int.MaxValue;
            }

            int limitUse = (int)attributeSkillLimitUseInTurn.GetValue(null);
            if (nodeSkillable is INodeBuffable nodeBuffable)
            {
                foreach (Buffs.BuffEquipmentLimitUsePerTurn toBuff in nodeBuffable.GetBuffs().Gets<Buffs.BuffEquipmentLimitUsePerTurn>())
                {
                    limitUse += toBuff.toAdd;
                }
            }

            return limitUse;
        }

        T IEquipment.Get<T>()
        {
            return behaviours.Get<T>();
        }

        EquipmentBehaviourContainer IEquipment.GetBehaviours()
        {
            return behaviours;
        }

        [NotNull]
        EquipmentBehaviourTag IEquipment.GetBehaviourTag()
        {
            // Never returns null. Without a tag behaviour, a fresh empty tag is returned, and it
            // is not added to the container.
            EquipmentBehaviourTag equipmentBehaviourTag = behaviours.Get<EquipmentBehaviourTag>();
            if (equipmentBehaviourTag == null)
            {
                equipmentBehaviourTag = new EquipmentBehaviourTag();
            }

            return equipmentBehaviourTag;
        }

        IEquipmentInfo IEquipment.GetInfo()
        {
            return info;
        }

        EquipmentData IEquipment.GetDefaultData()
        {
            return data;
        }

        T IEquipment.GetData<T>()
        {
            return data.GetData<T>();
        }

        IEnumerable<ISkill> IEquipment.GetAdditionalSkills()
        {
            foreach (IEquipmentBehaviour equipmentBehaviour in behaviours.Gets())
            {
                foreach (ISkill skill in equipmentBehaviour.GetAdditionalSkills())
                {
                    yield return skill;
                }
            }
        }

        void IEquipment.RemoveBehaviour<T>()
        {
            // Removes only the behaviour; its data entry stays until RemoveBehaviourData is
            // called.
            behaviours.Remove<T>();
        }

        void IEquipment.RemoveBehaviourData<T>()
        {
            data.RemoveData<T>();
        }

        /// <summary>
        /// Shared by all instances: one list of behaviour copies per Equipment definition, holding
        /// at most one copy per exact behaviour type.
        /// </summary>
        private static Dictionary<Equipment, List<IEquipmentBehaviour>> cachedEquipmentEmptyBehaviors = new Dictionary<Equipment, List<IEquipmentBehaviour>>();
    }
}
