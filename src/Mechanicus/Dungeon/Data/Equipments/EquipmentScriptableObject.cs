/*
 * Empty abstract base for equipment assets stored as Odin serialized ScriptableObjects.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    public abstract class EquipmentScriptableObject : SerializedScriptableObject
    {
    }
}
