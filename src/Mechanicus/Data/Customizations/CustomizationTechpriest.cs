using System.Collections.Generic;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// Config asset of the customizable techpriest: the model prefab every techpriest, of the
    /// team or an enemy, is built from.
    /// </summary>
    [CreateAssetMenu(menuName = "Config/Customization/CustomizationTechpriest")]
    public class CustomizationTechpriest : ScriptableObject
    {
        [AssetsOnly]
        public CustomizationTechpriestModel prefabModel;

        /// <summary>
        /// A new model dressed for the techpriest described by info, equipments and skills.
        /// </summary>
        public CustomizationTechpriestModel InstanciateModel(TechpriestInfo info, IEnumerable<IEquipment> equipments, IEnumerable<ISkill> skills)
        {
            CustomizationTechpriestModel model = Instantiate(prefabModel);
            model.Initialize();
            model.Refresh(info, equipments, skills);
            return model;
        }
    }
}
