/*
 * Buff constraints that accept a target by its runtime node type. A generic base tests the node
 * against its type parameter, two subclasses fix that parameter, and a separate class requires a
 * controllable NodeTechpriest.
 */
using System;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Mechanicus.Dungeon.Data.Buffs
{
    [Serializable]
    public abstract class BuffConstraintType<T> : IBuffConstraint, ICloneable where T : class, INodeBuffable
    {
        #region METHODS

        /// <summary>
        /// Returns itself because the constraint has no state to copy.
        /// </summary>
        object ICloneable.Clone() { return this; }

        bool IBuffConstraint.CanTarget(INodeBuffable nodeBuffable)
        {
            // A pure type test: null, or any node not assignable to T, gives false, and subclasses
            // of T pass.
            return nodeBuffable is T;
        }
        #endregion
    }
    
    [Serializable]
    public class BuffConstraintFlayedOne : BuffConstraintType<NodeNecronFlayedOne>
    {
        #region METHODS
        
        #endregion
    }
    
    [Serializable]
    public class BuffConstraintServitor : BuffConstraintType<NodeServitor>
    {
        #region METHODS
        
        #endregion
    }
    
    [Serializable]
    public class BuffConstraintTechpriest : IBuffConstraint, ICloneable
    {
        #region METHODS

        object ICloneable.Clone() { return this; }

        bool IBuffConstraint.CanTarget(INodeBuffable nodeBuffable)
        {
            INodeControllable node = nodeBuffable as INodeControllable;
            if (node == null)
            {
                return false;
            }
            // A node passes only when it is both INodeControllable and a NodeTechpriest.
            return node is NodeTechpriest;
            
        }
        #endregion
    }
}
