using System;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks that apply to any node, whatever it is: whether it is dead and whether it is in play.
    /// </summary>
    public static class SearchAllConstraints
    {
        /// <summary>
        /// A destroyable node whose life is spent. A node that cannot be destroyed never dies. A
        /// null node has no answer and throws.
        /// </summary>
        public static bool Dead(this INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            INodeDestroyable nodeDestroyable = node as INodeDestroyable;
            if (nodeDestroyable == null)
            {
                return false;
            }

            EntityLife life = nodeDestroyable.GetLife();
            return life != null && life.IsDead();
        }

        public static bool NotDead(this INode node)
        {
            return !Dead(node);
        }

        /// <summary>
        /// In play: an object not destroyed, whose node stands in an active object, and that
        /// the battle counts, for a destroyable node while it is destroyable.
        /// </summary>
        public static bool Active(object item)
        {
            if (item == null)
            {
                return false;
            }

            UnityEngine.Object unityObject = item as UnityEngine.Object;
            if (!ReferenceEquals(unityObject, null) && unityObject == null)
            {
                return false;
            }

            INode node = item as INode;
            if (node != null)
            {
                Node component = node.Get();
                if (component == null || !component.gameObject.activeInHierarchy)
                {
                    return false;
                }
            }

            INodeDestroyable nodeDestroyable = item as INodeDestroyable;
            if (nodeDestroyable != null)
            {
                return nodeDestroyable.IsDestroyable();
            }

            return true;
        }

        public static bool ActiveAlive(INode node)
        {
            return node != null && Active(node) && !Dead(node);
        }
    }
}
