using System;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data shared by the troops: their buffs, the cognition points paid to deploy them and
    /// their name, a localization key. Each troop says where its data asset keeps the deployment
    /// cost.
    /// </summary>
    [Serializable]
    public abstract class NodeTroopData<TDataBase, TNode, TEntity, TData> : NodeControllableData<TDataBase, TNode, TEntity, TData>
        where TDataBase : EntityControllableDataBase
        where TNode : NodeControllable<TData, TEntity, TDataBase, TNode>
        where TEntity : EntityControllable<TDataBase, TNode>
        where TData : NodeTroopData<TDataBase, TNode, TEntity, TData>, new() {

        private string unitName;

        /// <summary>
        /// Cognition points paid to deploy the troop, taken from its data asset.
        /// </summary>
        public int cognitionPointCostDeployment;

        public BuffContainer buffs = new BuffContainer();

        protected abstract int GetCognitionPointCostDeployment(TDataBase baseData);

        protected override void Inject(TData oldData, TData newData) {
            // The private unitName is not serialized, so it is copied across the data swap.
            newData.unitName = oldData.unitName;
        }

        public override void Setup(TEntity entity) {
            base.Setup(entity);
            unitName = entity.baseData.unitName;
            cognitionPointCostDeployment = GetCognitionPointCostDeployment(entity.baseData);
        }

        public override void Initialize(TNode node) {
            base.Initialize(node);
            buffs = new BuffContainer();
        }

        public string GetName() {
            return I2LocalizationManager.TranslateAndFormat(unitName);
        }
    }
}
