/*
 * Holds the single shared asset of each context type and relays the context system's Enable,
 * Disable and RemoveLayer calls to that context's behaviours, in the order SetupBehaviours yields
 * them. Load can swap in a shipped asset through SetInstance before Instance creates one.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenveVik.GameSystems.Utils;

namespace ZenveVik.GameSystems.Contexts
{
    /// <summary>
    /// A context asset with one instance per type: the one GameContextSystem.Load found in
    /// Resources, else one created on first use.
    /// </summary>
    public abstract class GameContext<T> : ScriptableObject, IGameContext, IScriptableObjectSingleton where T : GameContext<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                // Unity's == also counts a destroyed asset as null, so a destroyed instance is
                // replaced by a new one.
                if (instance == null)
                {
                    instance = CreateInstance<T>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Built once, on first use, so behaviours keep what they saved between Disable and Enable.
        /// </summary>
        [System.NonSerialized]
        private List<GameContextBehaviour> behaviours;

        /// <summary>
        /// Subclasses yield their behaviours here; with the default none, Enable, Disable and
        /// RemoveLayer do nothing.
        /// </summary>
        protected virtual IEnumerable<GameContextBehaviour> SetupBehaviours()
        {
            yield break;
        }

        private List<GameContextBehaviour> GetBehaviours()
        {
            if (behaviours == null)
            {
                // Run once, so every later call reaches the same behaviour objects.
                behaviours = new List<GameContextBehaviour>(SetupBehaviours());
            }
            return behaviours;
        }

        public ScriptableObject GetScriptableObject()
        {
            return this;
        }

        public void Enable(GameContextSystem.INDEX index)
        {
            foreach (GameContextBehaviour behaviour in GetBehaviours())
            {
                behaviour.Enable(index);
            }
        }

        public void Disable(GameContextSystem.INDEX index)
        {
            foreach (GameContextBehaviour behaviour in GetBehaviours())
            {
                behaviour.Disable(index);
            }
        }

        public void RemoveLayer()
        {
            foreach (GameContextBehaviour behaviour in GetBehaviours())
            {
                behaviour.RemoveLayer();
            }
        }

        public void SetInstance(ScriptableObject so)
        {
            // Load passes each asset to its own SetInstance; a non-T argument throws
            // InvalidCastException.
            instance = (T) so;
        }
    }
}
