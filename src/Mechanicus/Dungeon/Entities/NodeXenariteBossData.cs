/*
 * Holds the per-node state of the boss. Setup copies the localization key for the unit name and a
 * servitor entity reference. Initialize registers two attributes at zero and starts an empty buff
 * container. When the data object is replaced, Inject carries only the unit name forward.
 */
using System;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Utils;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Tasks;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Entities {
    [Serializable]
    public class NodeXenariteBossData : NodeControllableData<XenariteBossDataBase, NodeXenariteBoss, XenariteBoss, NodeXenariteBossData> {

        /// <summary>
        /// Private and without SerializeField, so Unity does not serialize it, and Inject copies it
        /// to the replacement object explicitly.
        /// </summary>
        private string unitName;

        public int tauntIndex;

        public XenariteServitor servitorStaticEntity;

        public BuffContainer buffs = new BuffContainer();
        
        protected override void Inject(NodeXenariteBossData oldData, NodeXenariteBossData newData) {
            newData.unitName = oldData.unitName;
        }

        public override void Setup(XenariteBoss entity) {
            base.Setup(entity);
            unitName = entity.baseData.unitName;
            servitorStaticEntity = entity.servitorStaticEntity;
        }

        public override void Initialize(NodeXenariteBoss node) {
            base.Initialize(node);
            // Registers both attributes with value 0, so lookups for these attribute types on the
            // boss find an entry.
            attributes.Add(new AttributeNoosphereRadius(0));
            attributes.Add(new AttributeCognitionPointCollect(0));
            buffs = new BuffContainer();
        }
        
        public string GetName() {
            // The stored value is a localization key that is translated on every call, so the
            // result follows the current language.
            return I2LocalizationManager.TranslateAndFormat(unitName);
        }

    }
}
