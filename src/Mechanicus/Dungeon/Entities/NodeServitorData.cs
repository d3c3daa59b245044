using System;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a servitor troop; the name is a localization key.
    /// </summary>
    [Serializable]
    public class NodeServitorData : NodeControllableData<ServitorDataBase, NodeServitor, Servitor, NodeServitorData> {

        private string unitName;

        /// <summary>
        /// Cognition points paid to deploy the servitor, taken from its data asset.
        /// </summary>
        public int cognitionPointCostDeployment;

        public BuffContainer buffs = new BuffContainer();

        protected override void Inject(NodeServitorData oldData, NodeServitorData newData) {
            // The private name is not serialized, so it is copied across the data swap.
            newData.unitName = oldData.unitName;
        }

        public override void Setup(Servitor entity) {
            base.Setup(entity);
            unitName = entity.baseData.unitName;
            cognitionPointCostDeployment = entity.baseData.cognitionPointCostDeployment;
        }

        public override void Initialize(NodeServitor node) {
            base.Initialize(node);
            buffs = new BuffContainer();
        }

        public string GetName() {
            return I2LocalizationManager.TranslateAndFormat(unitName);
        }
    }
}
