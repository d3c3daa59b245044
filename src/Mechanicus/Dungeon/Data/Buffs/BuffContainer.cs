/*
 * Keeps the buffs on one owner as a list of private clones, each stamped with an increasing
 * instance number. Add clones the incoming buff, numbers it, evicts earlier buffs of a matching
 * type when it is a singleton, and then appends it. Lookups match either by == or by runtime type,
 * and the enumerators walk the list from newest to oldest.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    using System;
    using Entities;

    public class BuffContainer
    {
        #region FIELDS

        [SerializeField]
        private int buffIndex = default;

        [SerializeField]
        private List<Buff> buffs = new List<Buff>();

        #endregion

        #region METHODS

        public Buff Add(Buff buff)
        {
            if (buff == null)
            {
                return null;
            }

            // The caller's template is left untouched; the container stamps and stores its own
            // copy, and that copy is what Add returns.
            buff = (Buff) buff.Clone();
            buff.instanceNumber = buffIndex;
            buffIndex++;

            if (this.IsSingleton(buff))
            {
                // Removes every stored buff whose type is the new buff's type or one of its bases,
                // so only the new instance remains.
                foreach (Buff b in this.Gets(buff))
                {
                    this.Remove(b, null);
                }
            }

            this.buffs.Add(buff);

            return buff;
        }

        public void Remove(Buff buff, int? instanceNumber)
        {
            if (buff == null)
            {
                return;
            }

            // With an instance number, only an element that matches buff under == and carries that
            // number is removed, scanning newest first; if nothing matches, the list is unchanged.
            if (instanceNumber != null)
            {
                // Search from end to beginning and remove the first item matching the object and instance number
                for (int i = buffs.Count -1; i >=0; i--)
                {
                    if (buffs[i]  == buff && 
                        buffs[i].instanceNumber == instanceNumber.Value)
                    {
                        buffs.RemoveAt(i);
                        return;
                    }
                }
                
                return;
            }

            // Without an instance number, List.Remove drops the first equal element, oldest first.
            this.buffs.Remove(buff);
        }

        public bool IsSingleton(Buff buff)
        {
            return buff is IBuffSingleton;
        }

        public bool Has(Buff buff, int? instanceNumber = null)
        {
            if (instanceNumber == null)
            {
                // A null instance number falls back to List.Contains; otherwise both the object
                // and its stamped number must match.
                return this.buffs.Contains(buff);
            }

            foreach (Buff b in this.buffs)
            {
                if (b == buff && b.instanceNumber == instanceNumber.Value)
                {
                    
                    return true;
                }
            }

          
            
            return false;
        }

        public bool Has<T>() where T : class, IBuff
        {
            return this.Get(typeof(T)) != null;
        }

        /// <summary>
        /// Returns the oldest stored buff assignable to T, or null when there is none.
        /// </summary>
        public T Get<T>() where T : Buff, IBuffSingleton
        {
            return (T) this.Get(typeof(T));
        }

        /// <summary>
        /// Returns the stored element that matches buff under ==, or null, so it also serves as a
        /// membership check.
        /// </summary>
        public T Get<T>(T buff) where T : Buff
        {
            foreach (Buff b in this.buffs)
            {
                if (b == buff)
                {
                   
                    return b as T;
                }
            }

           
            
            return null;
        }

        public IEnumerable<Buff> Gets(Buff buffType)
        {
            for (int i = this.buffs.Count - 1; i >= 0; i--)
            {
                // The reverse index walk and the bounds check let the caller remove the yielded
                // element between steps, as Add does, without skipping or overrunning entries.
                if (i < 0 || i >= this.buffs.Count)
                {
                    continue;
                }

                // Matches stored buffs whose runtime type is the type of buffType or one of its
                // base types; a stored subclass of that type does not match.
                if (this.buffs[i].GetType().IsInstanceOfType(buffType))
                {
                    yield return this.buffs[i];
                }
            }
        }

        [CanBeNull]
        private Buff Get(Type type)
        {
            foreach (Buff b in this.buffs)
            {
                if (type.IsInstanceOfType(b))
                {
                    return b;
                }
            }

            return null;
        }

        public IEnumerable<Buff> Gets()
        {
            for (int i = this.buffs.Count - 1; i >= 0; i--)
            {
                if (i < 0 || i >= this.buffs.Count)
                {
                    continue;
                }

                yield return this.buffs[i];
            }
        }

        public IEnumerable<T> Gets<T>() where T : class
        {
            for (int i = this.buffs.Count - 1; i >= 0; i--)
            {
                if (i < 0 || i >= this.buffs.Count)
                {
                    continue;
                }

                T buff = this.buffs[i] as T;
                if (buff != null)
                {
                    yield return buff;
                }
            }
        }

        #endregion
    }
}
