/*
 * Wraps a list of INodeDestroyable objects as a SharedVariable value, and the implicit conversion
 * lets a plain list be assigned wherever this wrapper type is expected.
 */
using System;
using System.Collections.Generic;
using Mechanicus.Utils;
using Mechanicus.Dungeon.Entities;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedListINodeDestroyable : SharedVariable<List<INodeDestroyable> > {
        public static implicit operator SharedListINodeDestroyable(List<INodeDestroyable> value) {
            return new SharedListINodeDestroyable { Value = value };
        }
    }
}
