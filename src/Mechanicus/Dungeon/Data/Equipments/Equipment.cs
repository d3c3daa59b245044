using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Equipment asset: the list of behaviours every EquipmentInstance built from it copies.
    /// </summary>
    [CreateAssetMenu(menuName = "Equipment")]
    public class Equipment : EquipmentScriptableObject
    {
        [SerializeField]
        private List<IEquipmentBehaviour> behaviours = new List<IEquipmentBehaviour>();

        /// <summary>
        /// The asset's own behaviours in list order; instances copy them rather than use them.
        /// </summary>
        public IEnumerable<IEquipmentBehaviour> GetBehaviours()
        {
            if (behaviours == null)
            {
                yield break;
            }

            foreach (IEquipmentBehaviour behaviour in behaviours)
            {
                if (behaviour != null)
                {
                    yield return behaviour;
                }
            }
        }

        [CanBeNull]
        public T Get<T>() where T : class, IEquipmentBehaviour
        {
            return Get(typeof(T)) as T;
        }

        /// <summary>
        /// The first behaviour that is the given type or derives from it; null if none matches.
        /// </summary>
        [CanBeNull]
        public IEquipmentBehaviour Get([NotNull] Type type)
        {
            foreach (IEquipmentBehaviour behaviour in GetBehaviours())
            {
                if (type.IsInstanceOfType(behaviour))
                {
                    return behaviour;
                }
            }

            return null;
        }
    }
}
