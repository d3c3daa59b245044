/*
 * Reward action that grants a blueprint: either the fixed overridedBlueprint or a random one from
 * MechanicusLibrary, filtered by the configured blueprint quality and the weapon and backpack
 * flags. It is always offered, reports BONUS and shows the library's blueprint reward icon.
 */
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.Config;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionRewardBlueprint : DungeonEventDialogActionReward
    {
        [HideIf("overrideBlueprint", true), SerializeField]
        private bool isWeapon;

        [HideIf("overrideBlueprint", true), SerializeField]
        private bool isBackpack;

        [SerializeField]
        private bool overrideBlueprint;

        [ShowIf("overrideBlueprint", true), SerializeField]
        private Blueprint overridedBlueprint;

        public DungeonEventDialogActionRewardBlueprint()
        {
            priorityLevel = -10;
        }

        protected override bool ShowQuality()
        {
            return !overrideBlueprint;
        }

        /// <summary>
        /// Hides the multiplier field in the inspector.
        /// </summary>
        protected override bool ShowMultiplier()
        {
            return false;
        }

        /// <summary>
        /// The blueprint is chosen when the task is built, so each call may produce a task for a
        /// different random blueprint.
        /// </summary>
        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionRewardBlueprint(this, GetBlueprint());
        }

        public override TYPE GetActionType()
        {
            return TYPE.BONUS;
        }

        /// <summary>
        /// The override skips all filters. Otherwise excluded, null by default, is passed to the
        /// library; the only call here passes none.
        /// </summary>
        private Blueprint GetBlueprint(List<Blueprint> excluded = null)
        {
            if (overrideBlueprint)
            {
                return overridedBlueprint;
            }

            return AssetLibrary.Get<MechanicusLibrary>()
                .GetRandomBlueprint(GameplayConfig.GetBlueprintQuality(), isWeapon, isBackpack, excluded);
        }

        public override bool CanReward()
        {
            return true;
        }

        public override UnityEngine.Sprite GetEventActionRewardIcon()
        {
            return AssetLibrary.Get<UIDungeonLibrary>().iconEventActionRewardBlueprint;
        }

        public override string GetActionDescription()
        {
            return null;
        }
    }
}
