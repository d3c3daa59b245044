using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Saved state of one equipment instance: its use counters and one data object per behaviour
    /// that needs one (stock of a consumable, broken state...).
    /// </summary>
    public class EquipmentData
    {
        public int nbUseInTurn;
        public int nbUseInFight;
        public int nbUseTotal;

        [SerializeField]
        private List<object> datas = new List<object>();

        /// <summary>
        /// Creates a data object of the type unless one is already kept; a null type is ignored.
        /// </summary>
        public void AddData(Type type)
        {
            if (type == null || HasData(type))
            {
                return;
            }

            datas.Add(Activator.CreateInstance(type));
        }

        public bool HasData(Type type)
        {
            foreach (object data in datas)
            {
                if (data != null && data.GetType() == type)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The first data object that is T or derives from it, or null.
        /// </summary>
        public T GetData<T>() where T : class
        {
            foreach (object data in datas)
            {
                if (data is T typed)
                {
                    return typed;
                }
            }

            return null;
        }

        public void RemoveData<T>() where T : class
        {
            datas.RemoveAll(data => data is T);
        }

        /// <summary>
        /// Binds a fresh instance: use counters start at 0.
        /// </summary>
        public void Initialize(IEquipment equipment)
        {
            nbUseInTurn = 0;
            nbUseInFight = 0;
            nbUseTotal = 0;
            if (datas == null)
            {
                datas = new List<object>();
            }
        }

        /// <summary>
        /// Binds loaded data: counters and data objects keep their saved values.
        /// </summary>
        public void Load(IEquipment equipment)
        {
            if (datas == null)
            {
                datas = new List<object>();
            }
        }
    }
}
