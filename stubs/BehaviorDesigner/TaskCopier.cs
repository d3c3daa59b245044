// Part of the behaviour-tree library stand-in: copies a tree of tasks the way loading it from its asset would, a new task of
// each type with its serialized fields (public or [SerializeField]) copied; child tasks and variables are copied too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    internal static class TaskCopier
    {
        internal static Task Copy(Task template)
        {
            return (Task) CopyValue(template, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        internal static IEnumerable<FieldInfo> Fields(Type type, Func<FieldInfo, bool> filter)
        {
            for (Type t = type; t != null && t != typeof(Task) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (filter(field))
                        yield return field;
        }

        static bool Serialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsNotSerialized || field.IsLiteral)
                return false;
            return field.IsPublic || field.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField" || a.GetType().Name == "SerializeReference");
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            if (map.TryGetValue(value, out object done))
                return done;
            if (value is Task task)
            {
                Task copy = (Task) Activator.CreateInstance(task.GetType(), true);
                map[value] = copy;
                foreach (FieldInfo field in Fields(task.GetType(), Serialized))
                    field.SetValue(copy, CopyValue(field.GetValue(task), map));
                return copy;
            }
            if (value is SharedVariable variable)
            {
                SharedVariable copy = variable.Copy();
                map[value] = copy;
                return copy;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                IList copy = (IList) Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
