/*
 * An equipment behaviour that only holds a serialized list of role tags and answers whether a
 * given tag is in it; it keeps no saved data and gives no skills.
 */
using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Tags that let the game find an equipment by its role instead of by asset.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourTag : IEquipmentBehaviour
    {
        public enum TAG
        {
            NONE,
            WEAPON,
            MELEE,
            RANGE,
            ARMOR,
            BACKPACK,
            SERVOSKULL
        }

        [SerializeField]
        private List<TAG> tags = new List<TAG>();

        public EquipmentBehaviourTag()
        {
        }

        public bool Has(TAG tag)
        {
            // The null check lets a call made before Initialize or Load answer false instead of
            // throwing.
            return tags != null && tags.Contains(tag);
        }

        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            if (tags == null)
            {
                tags = new List<TAG>();
            }
        }

        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
            if (tags == null)
            {
                tags = new List<TAG>();
            }
        }

        Type IEquipmentBehaviour.GetDataType()
        {
            // Null makes EquipmentData.AddData skip this behaviour, so no data object is kept for
            // it.
            return null;
        }

        IEnumerable<ISkill> IEquipmentBehaviour.GetAdditionalSkills()
        {
            // An empty sequence, so tags add no skills to the owner.
            yield break;
        }
    }
}
