using System;
using System.Collections.Generic;
using Mechanicus.Config;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;
using MechanicusLibrary = Mechanicus.Data.Libraries.MechanicusLibrary;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// A blueprint given by the mission: a set one, or one drawn when the mission is offered among
    /// the locked blueprints near the quality the campaign has reached (weapons, backpacks or
    /// both).
    /// </summary>
    [Serializable]
    public class MissionRewardBlueprint : MissionReward
    {
        [SerializeField]
        private Blueprint blueprint;

        [SerializeField]
        private bool isWeapon;

        [SerializeField]
        private bool isBackpack;

        public MissionRewardBlueprint()
        {
        }

        public MissionRewardBlueprint(Blueprint blueprint)
        {
            this.blueprint = blueprint;
        }

        /// <summary>
        /// The set blueprint while it is still locked and not excluded; otherwise a random locked
        /// blueprint not excluded nor promised by another mission. Null when none is left.
        /// </summary>
        public Blueprint PickBlueprint(List<Blueprint> excluded)
        {
            if (blueprint != null)
            {
                if ((excluded == null || !excluded.Contains(blueprint)) && !blueprint.IsUnlocked())
                {
                    return blueprint;
                }

                return null;
            }

            MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
            if (library == null)
            {
                return null;
            }

            return library.GetRandomBlueprint(GameplayConfig.GetBlueprintQuality(), isWeapon, isBackpack, excluded);
        }

        /// <summary>
        /// The icon of the blueprint's equipment, else the blueprint reward icon.
        /// </summary>
        public override Sprite GetIcon()
        {
            Equipment equipment = blueprint != null ? blueprint.GetEquipment() : null;
            EquipmentBehaviourIcon behaviourIcon = equipment != null ? equipment.Get<EquipmentBehaviourIcon>() : null;
            if (behaviourIcon != null && behaviourIcon.icon != null)
            {
                return behaviourIcon.icon;
            }

            UIDungeonLibrary library = AssetLibrary.Get<UIDungeonLibrary>();
            return library != null ? library.iconEventActionRewardBlueprint : null;
        }

        /// <summary>
        /// The name of the equipment's main skill.
        /// </summary>
        public override string GetName()
        {
            Equipment equipment = blueprint != null ? blueprint.GetEquipment() : null;
            EquipmentBehaviourSkillable skillable = equipment != null ? equipment.Get<EquipmentBehaviourSkillable>() : null;
            Skill mainSkill = skillable != null ? skillable.GetMainSkillRef() : null;
            SkillBehaviourDescription description = mainSkill != null ? mainSkill.Get<SkillBehaviourDescription>() : null;
            if (description == null || string.IsNullOrEmpty(description.skillName))
            {
                return string.Empty;
            }

            return I2LocalizationManager.TranslateAndFormat(description.skillName);
        }

        /// <summary>
        /// Unlocks the set blueprint, when the game settings offer it.
        /// </summary>
        public override void GetReward()
        {
            MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
            if (blueprint != null && library != null)
            {
                library.UnlockBlueprint(blueprint);
            }
        }
    }
}
