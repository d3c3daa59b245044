// Stand-in for the engine's ScriptableObject (UnityEngine): a data asset created in code, with its Awake and OnEnable.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T) CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject) ObjectCopier.CreateLike(type);
            so.name = "";
            ObjectCopier.InitSerializedFields(so);
            so.Message("Awake");
            so.Message("OnEnable");
            return so;
        }

        void Message(string name)
        {
            System.Reflection.MethodInfo method = EngineLoop.FindMessage(GetType(), name);
            if (method != null && method.GetParameters().Length == 0)
                method.Invoke(this, null);
        }
    }
}
