/*
 * Holds the per-node state of an enemy techpriest. Setup takes its customization info from the
 * entity's base data, derives the avatar sprites and material from that info, and copies the
 * unit-name key. Initialize registers two attributes at zero and starts fresh buffs. When the data
 * object is replaced, Inject writes the info back into the entity's base data and copies the unit
 * name.
 */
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
    public class NodeXenariteTechpriestData :
        NodeControllableData<XenariteTechpriestDataBase, NodeXenariteTechpriest, XenariteTechpriest, NodeXenariteTechpriestData> {

        /// <summary>
        /// Private and not serialized by Unity, so Inject copies it to the replacement object.
        /// </summary>
        private string unitName;

        public Mechanicus.ArkMechanicus.Entities.TechpriestInfo info;

        public BuffContainer buffs = new BuffContainer();
        
        /// <summary>
        /// Runs only when this instance has info, an entity, and base data with info. It then
        /// writes newData's info into newData's entity base data and resets the avatar fields from
        /// it.
        /// </summary>
        protected override void Inject(NodeXenariteTechpriestData oldData, NodeXenariteTechpriestData newData) {
            if (info != null) {
                if (entity != null) {
                    if (entity.baseData.info != null) {
                        newData.entity.baseData.info = newData.info;
                        newData.sprAvatar = newData.info.avatarEnabled;
                        newData.sprAvatarDisabled = newData.info.avatarDisabled;
                        newData.matAvatar = newData.info.matAvatar;
                    }
                }
            }

            newData.unitName = oldData.unitName;
        }

        public override void Setup(XenariteTechpriest entity) {
            base.Setup(entity);
            // The info is dereferenced immediately below, so base data without info makes Setup
            // throw a NullReferenceException.
            info = entity.baseData.info;
            sprAvatar = info.avatarEnabled;
            sprAvatarDisabled = info.avatarDisabled;
            matAvatar = info.matAvatar;
            unitName = entity.baseData.unitName;
        }

        public override void Initialize(NodeXenariteTechpriest node) {
            base.Initialize(node);
            // Registers both attributes with value 0, as the other enemy data types do.
            attributes.Add(new AttributeNoosphereRadius(0));
            attributes.Add(new AttributeCognitionPointCollect(0));
            buffs = new BuffContainer();
        }
        
        public string GetName() {
            return I2LocalizationManager.TranslateAndFormat(unitName);
        }

    }
}
