using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Registry of the live objects of one kind found in the dungeon. Objects are added when they
    /// come into play and removed when they leave it; the Search*Factory and Search*Constraints
    /// helpers read them from here. Objects destroyed with their scene are dropped when read and by
    /// Clean; Clear forgets everything.
    /// </summary>
    public abstract class SearchContainer<T> where T : class
    {
        private readonly List<T> items = new List<T>();
        private readonly Dictionary<GameObject, T> itemsByGameObject = new Dictionary<GameObject, T>();

        /// <summary>
        /// Adding an object twice keeps one entry.
        /// </summary>
        public void Add(T item)
        {
            if (IsDestroyed(item) || this.items.Contains(item))
            {
                return;
            }

            this.items.Add(item);
            GameObject go = GetGameObject(item);
            if (go != null)
            {
                this.itemsByGameObject[go] = item;
            }
        }

        public void Remove(T item)
        {
            if (ReferenceEquals(item, null))
            {
                return;
            }

            this.items.Remove(item);
            GameObject go = GetGameObject(item);
            if (!ReferenceEquals(go, null) && this.itemsByGameObject.TryGetValue(go, out T registered) && ReferenceEquals(registered, item))
            {
                this.itemsByGameObject.Remove(go);
            }
        }

        /// <summary>
        /// A new list of the live objects, in the order they were added, so callers may add or
        /// remove objects while they go through it.
        /// </summary>
        public List<T> GetAll()
        {
            List<T> all = new List<T>(this.items.Count);
            foreach (T item in this.items)
            {
                if (!IsDestroyed(item))
                {
                    all.Add(item);
                }
            }
            return all;
        }

        /// <summary>
        /// The live objects that match, in the order they were added.
        /// </summary>
        public List<T> FindAll(Predicate<T> match)
        {
            return GetAll().FindAll(match);
        }

        /// <summary>
        /// The first live object that matches, or null.
        /// </summary>
        public T Find(Predicate<T> match)
        {
            return GetAll().Find(match);
        }

        /// <summary>
        /// Drops the objects that were destroyed, such as those of an unloaded battle scene; the
        /// ones still alive stay registered.
        /// </summary>
        public void Clean()
        {
            this.items.RemoveAll(IsDestroyed);

            List<GameObject> dead = new List<GameObject>();
            foreach (KeyValuePair<GameObject, T> pair in this.itemsByGameObject)
            {
                if (pair.Key == null || IsDestroyed(pair.Value))
                {
                    dead.Add(pair.Key);
                }
            }
            foreach (GameObject go in dead)
            {
                this.itemsByGameObject.Remove(go);
            }
        }

        /// <summary>
        /// Forgets every object.
        /// </summary>
        public void Clear()
        {
            this.items.Clear();
            this.itemsByGameObject.Clear();
        }

        /// <summary>
        /// Null, or an engine object already destroyed.
        /// </summary>
        private static bool IsDestroyed(T item)
        {
            if (ReferenceEquals(item, null))
            {
                return true;
            }

            UnityEngine.Object unityObject = item as UnityEngine.Object;
            return !ReferenceEquals(unityObject, null) && unityObject == null;
        }

        private static GameObject GetGameObject(T item)
        {
            Component component = item as Component;
            if (!ReferenceEquals(component, null))
            {
                return component == null ? null : component.gameObject;
            }
            return item as GameObject;
        }
    }
}
