// Stand-in for the inspector's value dropdown (Sirenix.OdinInspector): the attribute naming the member that lists the choices, and the list of named choices.
using System;
using System.Collections.Generic;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class ValueDropdownAttribute : Attribute
    {
        public string MemberName;

        public ValueDropdownAttribute(string memberName)
        {
            MemberName = memberName;
        }
    }

    public struct ValueDropdownItem<T>
    {
        public string Text;
        public T Value;

        public ValueDropdownItem(string text, T value)
        {
            Text = text;
            Value = value;
        }
    }

    public class ValueDropdownList<T> : List<ValueDropdownItem<T>>
    {
        public void Add(string text, T value)
        {
            Add(new ValueDropdownItem<T>(text, value));
        }
    }
}
