using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Equipment that spends items on each use (canisters, grenades...). The stock is kept in an
    /// EquipmentBehaviourConsumableData and starts full.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourConsumable : IEquipmentBehaviour
    {
        [SerializeField]
        private int maxCapacity = 1;

        [NonSerialized]
        private IEquipment equipment;

        public int GetMaxCapacity()
        {
            return maxCapacity;
        }

        /// <summary>
        /// Takes up to nb items from the stock and returns how many were taken; the stock never
        /// goes below 0.
        /// </summary>
        public int Consume(int nb)
        {
            EquipmentBehaviourConsumableData data = GetData();
            if (data == null || nb <= 0)
            {
                return 0;
            }

            int taken = Mathf.Min(nb, data.itemsInStock);
            data.itemsInStock -= taken;
            return taken;
        }

        /// <summary>
        /// Puts nb items back, up to the capacity; a negative count refills completely.
        /// </summary>
        public void Refill(int nb = -1)
        {
            EquipmentBehaviourConsumableData data = GetData();
            if (data == null)
            {
                return;
            }

            data.itemsInStock = nb < 0 ? maxCapacity : Mathf.Min(maxCapacity, data.itemsInStock + nb);
        }

        private EquipmentBehaviourConsumableData GetData()
        {
            return equipment != null ? equipment.GetData<EquipmentBehaviourConsumableData>() : null;
        }

        /// <summary>
        /// A fresh equipment starts with a full stock.
        /// </summary>
        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            this.equipment = equipment;
            Refill();
        }

        /// <summary>
        /// A loaded equipment keeps its saved stock.
        /// </summary>
        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
            this.equipment = equipment;
        }

        Type IEquipmentBehaviour.GetDataType()
        {
            return typeof(EquipmentBehaviourConsumableData);
        }

        IEnumerable<ISkill> IEquipmentBehaviour.GetAdditionalSkills()
        {
            yield break;
        }
    }
}
