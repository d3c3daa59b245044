/*
 * Holds the per-node state of the servitor. Setup copies the unit-name localization key,
 * Initialize registers two attributes at zero and starts an empty buff container, and Inject
 * carries only the unit name to a replacement data object.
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
    public class NodeXenariteServitorData :
        NodeControllableData<XenariteServitorDataBase, NodeXenariteServitor, XenariteServitor, NodeXenariteServitorData> {

        /// <summary>
        /// Private with no SerializeField, so Unity does not serialize it, and Inject copies it by
        /// hand.
        /// </summary>
        private string unitName;

        public BuffContainer buffs = new BuffContainer();
        
        protected override void Inject(NodeXenariteServitorData oldData, NodeXenariteServitorData newData) {
            newData.unitName = oldData.unitName;
        }

        public override void Setup(XenariteServitor entity) {
            base.Setup(entity);
            unitName = entity.baseData.unitName;
        }

        public override void Initialize(NodeXenariteServitor node) {
            base.Initialize(node);
            // Both attributes are registered with value 0, so lookups of these types on the
            // servitor find an entry.
            attributes.Add(new AttributeNoosphereRadius(0));
            attributes.Add(new AttributeCognitionPointCollect(0));
            buffs = new BuffContainer();
        }
        
        public string GetName() {
            // Translates the stored key each time it is called.
            return I2LocalizationManager.TranslateAndFormat(unitName);
        }

    }
}
