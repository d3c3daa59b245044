// Stand-in for the behaviour-tree library's shared variables (BehaviorDesigner.Runtime): a named value that the tasks of a tree
// share. A task field holding a variable with a Name is bound, when the tree is made ready, to the tree's variable of that
// name, so every task reads and writes the same value.
using System;
using System.Collections;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public abstract class SharedVariable
    {
        [SerializeField] string mName = "";
        [SerializeField] bool mIsShared;

        public string Name
        {
            get { return mName; }
            set
            {
                mName = value ?? "";
                if (mName.Length > 0)
                    mIsShared = true;
            }
        }

        public bool IsShared
        {
            get { return mIsShared; }
            set { mIsShared = value; }
        }

        public abstract object GetValue();

        public abstract void SetValue(object value);

        /// <summary>A new variable of the same type, name and value (a list value is copied into a list of its own).</summary>
        public SharedVariable Copy()
        {
            SharedVariable copy = (SharedVariable) Activator.CreateInstance(GetType(), true);
            copy.mName = mName;
            copy.mIsShared = mIsShared;
            object value = GetValue();
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetConstructor(Type.EmptyTypes) != null)
            {
                IList own = (IList) Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    own.Add(item);
                value = own;
            }
            copy.SetValue(value);
            return copy;
        }

        public override string ToString()
        {
            object value = GetValue();
            return value != null ? value.ToString() : "(null)";
        }
    }

    [Serializable]
    public abstract class SharedVariable<T> : SharedVariable
    {
        [SerializeField] protected T mValue;

        public T Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override object GetValue()
        {
            return mValue;
        }

        /// <summary>Sets the value; null gives the type's default, a value of another type throws InvalidCastException.</summary>
        public override void SetValue(object value)
        {
            mValue = value == null ? default(T) : (T) value;
        }
    }
}
