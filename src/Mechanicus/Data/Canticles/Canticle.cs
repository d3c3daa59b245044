/*
 * Data asset for one canticle at one level: localization terms, icon, unlock objective, target
 * constraints, the task run on execution, and buff lists for each faction. GetDescription hands
 * out the localizable description entries after binding each to this canticle, so dynamic entries
 * can read buff and task values from it. IsUnlocked and IsValid treat a missing objective or
 * constraint list as passing.
 */
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;
using JetBrains.Annotations;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Data.Canticles
{
    [CreateAssetMenu(menuName = "Prayer")]
    public class Canticle: SerializedScriptableObject
    {
        #region Description

        [InspectorAttributes.NodeStyleGroup(1, "Description")]
        public CANTICLE type;

        [InspectorAttributes.NodeStyleGroup("Description")]
        public CANTICLE_LEVEL level;
    
        [InspectorAttributes.NodeStyleGroup("Description")]
        [I2LocTermsPopup]
        public string canticleName;

        [InspectorAttributes.NodeStyleGroup("Description")]
        [I2LocTermsPopup("Canticle/", "Description")]
        public string canticleFluff;

        [InspectorAttributes.NodeStyleGroup("Description")]
        [UnityEngine.SerializeField, HideLabel]
        List<ILocalizable> canticleDescriptions;

        [InspectorAttributes.NodeStyleGroup("Description")]
        public Boolean canticleSecret;

        #endregion
    
        #region Graphics

        [InspectorAttributes.NodeStyleGroup(2, "Graphics")]
        [AssetList(Path = "/Content/UI/Sprites/Canticles/Icons"), InlineEditor(InlineEditorModes.GUIAndPreview, Expanded = true)]
        public Sprite icon;

        [InspectorAttributes.NodeStyleGroup(2, "Graphics")]
        [UnityEngine.SerializeField]
        public bool ShowInUI { get; private set; }

        #endregion
    
        #region Gameplay

        [InspectorAttributes.NodeStyle(3)]
        public CanticleUnlockObjective unlockObjective;

        [InspectorAttributes.NodeStyle(6)]
        public List<TargetSearchConstraint> targetConstraints;

        /// <summary>
        /// Description entries built on CanticleI2LocTask read their numbers from the task stored
        /// here.
        /// </summary>
        [InspectorAttributes.NodeStyle(5)]
        public TaskCanticleExecute OnExecute;

        /// <summary>
        /// Description entries built on CanticleI2LocBuffPlayer search only this list.
        /// </summary>
        [InspectorAttributes.NodeStyle(3)] [UnityEngine.SerializeField, Required]
        private List<BuffPlayer> mechanicusBuffs = new List<BuffPlayer>();

        [InspectorAttributes.NodeStyle(6)] [UnityEngine.SerializeField, Required]
        private List<BuffPlayer> necronBuffs = new List<BuffPlayer>();
    
        #endregion

        /// <summary>
        /// Any faction other than NECRON, including values not listed, gets the Mechanicus buffs,
        /// and the stored list is returned directly.
        /// </summary>
        public IEnumerable<BuffPlayer> GetBuffs(Faction.TYPE faction)
        {
            switch (faction)
            {
                case Faction.TYPE.MECHANICUS:
                    return mechanicusBuffs;
                case Faction.TYPE.NECRON:
                    return necronBuffs;
                default:
                    return mechanicusBuffs;
            }
        }
        
        /// <summary>
        /// As an iterator, it binds each entry with Initialize only when the caller reaches it, and
        /// it binds the entries again on every enumeration. A null list yields nothing.
        /// </summary>
        public IEnumerable<ILocalizable> GetDescription()
        {
            if (canticleDescriptions != null)
            {
                foreach (var locItem in canticleDescriptions)
                {
                    locItem.Initialize(this);
                    yield return locItem;   
                }
            }
        }

        /// <summary>
        /// A canticle with no unlock objective counts as unlocked from the start.
        /// </summary>
        public bool IsUnlocked(StatsContainer stats)
        {
            if (unlockObjective == null)
            {
                return true;
            }

            return unlockObjective.Unlocked(stats);
        }

        /// <summary>
        /// Every constraint must accept the node. A null list accepts any node, and so does an
        /// empty list, because TrueForAll on an empty list returns true.
        /// </summary>
        public bool IsValid(INode node)
        {
            if (targetConstraints == null)
            {
                return true;
            }
            
            return targetConstraints.TrueForAll(c => c.IsValid(node));
        }
    }
}
