// Stand-in for the engine's GameObject (UnityEngine): components, hierarchy activity, scene membership and the life-cycle calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> ComponentList = new List<Component>();
        bool activeSelfValue = true;
        internal Scene ownScene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            ownScene = SceneManager.GetActiveScene();
            all.Add(this);
            Transform t = new Transform();
            t.Attach(this);
            ComponentList.Add(t);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return all.ToArray();
        }

        public Transform transform
        {
            get { return (Transform) ComponentList[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is stored here, whereas Unity logs an error and keeps the old layer for values
        /// outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public Scene scene
        {
            get { return transform.root.gameObject.ownScene; }
        }

        internal void SetActiveSilently(bool value)
        {
            activeSelfValue = value;
        }

        internal void MoveToScene(Scene target)
        {
            ownScene = target;
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue)
                    return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed)
                return;
            bool wasActive = activeInHierarchy;
            if (!value)
            {
                if (wasActive)
                    EngineLoop.DeactivateTree(this, () => activeSelfValue = false);
                activeSelfValue = false;
            }
            else
            {
                activeSelfValue = true;
                if (activeInHierarchy)
                    EngineLoop.ActivateTree(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                    ReplaceTransform(new RectTransform());
                return transform;
            }
            Component component = (Component) ObjectCopier.CreateLike(componentType);
            ObjectCopier.InitSerializedFields(component);
            AddCreated(component);
            return component;
        }

        internal void AddCreated(Component component)
        {
            // Only the first two types named on a RequireComponent are added here; Unity also adds
            // a third one.
            foreach (RequireComponent require in component.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { require.m_Type0, require.m_Type1 })
                    if (needed != null && GetComponent(needed) == null)
                        AddComponent(needed);
            component.Attach(this);
            ComponentList.Add(component);
            if (activeInHierarchy)
                EngineLoop.Awaken(component);
        }

        void ReplaceTransform(Transform replacement)
        {
            Transform old = transform;
            replacement.Attach(this);
            replacement.TakeOver(old);
            ComponentList[0] = replacement;
            old.destroyed = true;
        }

        internal void RemoveComponent(Component component)
        {
            ComponentList.Remove(component);
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            return c == null ? default(T) : (T) (object) c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in ComponentList)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            return ComponentList.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return ComponentList.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }

        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.GetComponents(type));
            foreach (Transform child in go.transform.Children)
                Collect(child.gameObject, type, includeInactive, found);
        }

        /// <summary>
        /// This overload searches inactive parents too, whereas Unity's overload without an
        /// argument skips inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            return GetComponentsInParent<T>(true).FirstOrDefault();
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            return GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            bool wasActive = activeInHierarchy;
            foreach (Transform child in transform.Children.ToArray())
                child.gameObject.DestroyNow();
            if (wasActive)
                EngineLoop.DisableComponents(this);
            foreach (Component c in ComponentList.ToArray())
                EngineLoop.DestroyComponent(c, wasActive);
            transform.DetachFromParent();
            destroyed = true;
            all.Remove(this);
        }
    }
}
