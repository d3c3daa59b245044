/*
 * Holds the battle data shared by the necron units. Setup copies the unit's name key from the
 * entity's base data, and Initialize swaps the buffs for an empty container. GetName translates
 * the key on each call.
 */
using System;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data shared by the necron units: their buffs and their name, a localization key.
    /// </summary>
    [Serializable]
    public abstract class NodeNecronData<TNode, TEntity, TData> : NodeControllableData<NecronDataBase, TNode, TEntity, TData>
        where TNode : NodeControllable<TData, TEntity, NecronDataBase, TNode>
        where TEntity : EntityControllable<NecronDataBase, TNode>
        where TData : NodeNecronData<TNode, TEntity, TData>, new() {

        private string unitName;

        public BuffContainer buffs = new BuffContainer();

        /// <summary>
        /// Only the name key is carried from the old data into the new one. The new data's buffs
        /// stay as they are.
        /// </summary>
        protected override void Inject(TData oldData, TData newData) {
            newData.unitName = oldData.unitName;
        }

        public override void Setup(TEntity entity) {
            base.Setup(entity);
            unitName = entity.baseData.unitName;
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
