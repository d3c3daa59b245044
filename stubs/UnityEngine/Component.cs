// Stand-in for the engine's Component, Behaviour and MonoBehaviour (UnityEngine): the scripted parts of a GameObject.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner?.transform; }
        }

        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set
            {
                if (owner != null)
                    owner.name = value;
                else
                    base.name = value;
            }
        }

        /// <summary>
        /// Only compares the strings; Unity reports an error for a tag that is not defined in the
        /// project, which this stub never does.
        /// </summary>
        public bool CompareTag(string value)
        {
            return owner.CompareTag(value);
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T GetComponentInParent<T>(bool includeInactive) { return owner.GetComponentInParent<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                    return;
                enabledValue = value;
                if (gameObject != null && gameObject.activeInHierarchy && !destroyed)
                    EngineLoop.EnabledChanged(this, value);
            }
        }

        internal void SetEnabledSilently(bool value)
        {
            enabledValue = value;
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && !destroyed && gameObject != null && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutines(this, c => true);
        }
    }
}
