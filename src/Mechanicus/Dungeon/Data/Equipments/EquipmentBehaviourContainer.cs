using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Behaviours of one equipment instance in the order they were added.
    /// </summary>
    public class EquipmentBehaviourContainer
    {
        [SerializeField]
        private List<IEquipmentBehaviour> behaviours = new List<IEquipmentBehaviour>();

        /// <summary>
        /// Null behaviours are dropped, so the list never holds null entries.
        /// </summary>
        public void Add(IEquipmentBehaviour behaviour)
        {
            if (behaviour == null)
            {
                return;
            }

            behaviours.Add(behaviour);
        }

        [CanBeNull]
        public T Get<T>() where T : class, IEquipmentBehaviour
        {
            return Get(typeof(T)) as T;
        }

        /// <summary>
        /// The first behaviour, in insertion order, that is the given type or derives from it;
        /// null if none matches.
        /// </summary>
        [CanBeNull]
        public IEquipmentBehaviour Get([NotNull] Type type)
        {
            foreach (IEquipmentBehaviour behaviour in behaviours)
            {
                if (type.IsInstanceOfType(behaviour))
                {
                    return behaviour;
                }
            }

            return null;
        }

        public IEnumerable<IEquipmentBehaviour> Gets()
        {
            foreach (IEquipmentBehaviour behaviour in behaviours)
            {
                yield return behaviour;
            }
        }

        /// <summary>
        /// Removes every behaviour that is T or derives from it.
        /// </summary>
        public void Remove<T>() where T : class, IEquipmentBehaviour
        {
            behaviours.RemoveAll(behaviour => behaviour is T);
        }
    }
}
