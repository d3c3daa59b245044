// Stand-in for the engine's base object (UnityEngine.Object): names, null-on-destroy, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId = 1;
        readonly int instanceId = nextInstanceId++;
        internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value ?? ""; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            // Only a non-engine object is unequal outright; a destroyed object still equals itself
            // (lists holding it can remove it).
            if (other != null && ReferenceEquals(o, null))
                return false;
            return this == o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyOnLoadScene);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T) FindObjectOfType(typeof(T));
        }

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object
        {
            return (T) FindObjectOfType(typeof(T), includeInactive);
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectOfType(type, false);
        }

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            return FindObjectsOfType(type, includeInactive).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            return FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return FindObjectsOfType(type, false);
        }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.AllObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.ComponentList)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T) Instantiate((Object) original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T) Copy(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T) Copy(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T) Copy(original, parent, false, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return Copy(original, null, false, null, null);
        }

        static Object Copy(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                // An object with no GameObject, such as a ScriptableObject, is copied here even
                // when a position and rotation were passed, and those are dropped. Unity throws
                // ArgumentException for a ScriptableObject instantiated with a position and
                // rotation.
                Object copy = (Object) ObjectCopier.CreateLike(original);
                ObjectCopier.CopySerializedFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = ObjectCopier.CloneGameObject(sourceGo, parent, worldPositionStays, position, rotation);
            if (original is GameObject)
                return clone;
            int index = sourceGo.ComponentList.IndexOf((Component) original);
            return clone.ComponentList[index];
        }
    }
}
