/*
 * A serializable buff constraint that accepts only controllable nodes whose entity reports itself
 * as a troop.
 */
using System;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Mechanicus.Dungeon.Data.Buffs
{
    [Serializable]
    public class BuffConstraintMechanicusTroops : IBuffConstraint, ICloneable
    {
        #region METHODS

        /// <summary>
        /// Returns the same instance, so every copy shares this stateless constraint.
        /// </summary>
        object ICloneable.Clone() { return this; }

        bool IBuffConstraint.CanTarget(INodeBuffable nodeBuffable)
        {
            INodeControllable node = nodeBuffable as INodeControllable;
            // Non-controllable nodes and nodes with no entity are rejected before IsTroop is
            // called.
            if (node == null || node.GetEntity() == null)
            {
                return false;
            }

            return node.GetEntity().IsTroop();
        }
        #endregion
    }
}
