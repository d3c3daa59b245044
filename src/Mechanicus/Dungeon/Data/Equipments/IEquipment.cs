using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Runtime equipment of one owner, built from an Equipment asset.
    /// </summary>
    public interface IEquipment
    {
        Equipment GetRefEquipment();

        /// <summary>
        /// Whether the behaviours are shared with every other cached instance of the same asset.
        /// </summary>
        bool UseCache();

        void Initialize(ISkillable skillable);

        void Load(ISkillable skillable);

        ISkillable GetSkillable();

        /// <summary>
        /// Null while the owner is not a node on the map.
        /// </summary>
        INodeSkillable GetNodeSkillable();

        int GetRemainingUseInTurn();

        /// <summary>
        /// Uses allowed in one turn; int.MaxValue when there is no limit.
        /// </summary>
        int GetLimitUseInTurn();

        T Get<T>() where T : class, IEquipmentBehaviour;

        EquipmentBehaviourContainer GetBehaviours();

        /// <summary>
        /// Never null: an equipment without tags answers an empty tag behaviour.
        /// </summary>
        EquipmentBehaviourTag GetBehaviourTag();

        IEquipmentInfo GetInfo();

        EquipmentData GetDefaultData();

        /// <summary>
        /// The saved data of type T, or null when no behaviour of the equipment keeps one.
        /// </summary>
        T GetData<T>() where T : class;

        IEnumerable<ISkill> GetAdditionalSkills();

        void RemoveBehaviour<T>() where T : class, IEquipmentBehaviour;

        void RemoveBehaviourData<T>() where T : class;
    }
}
