using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ZenveVik.GameSystems.Utils;

namespace ZenveVik.GameSystems.Contexts
{
    /// <summary>
    /// The stack of context layers that the screens push and pop. Each layer holds one context per
    /// INDEX. Only the top layer is active: its contexts are enabled, those of the layers below wait
    /// disabled until the layers above them are removed.
    /// </summary>
    public static class GameContextSystem
    {
        public enum INDEX
        {
            MAIN,
            SUB1,
        }

        private class Layer
        {
            public readonly IGameContext[] contexts = new IGameContext[Enum.GetValues(typeof(INDEX)).Length];
            public readonly bool temporary;

            public Layer(bool temporary)
            {
                this.temporary = temporary;
            }
        }

        /// <summary>
        /// Never empty: the first layer stays, emptied, when everything is removed.
        /// </summary>
        private static readonly List<Layer> layers = new List<Layer> { new Layer(false) };

        /// <summary>
        /// Raised after every change of the stack or of a context in it.
        /// </summary>
        public static event Action OnUpdateContext;

        private static Layer Current
        {
            get { return layers[layers.Count - 1]; }
        }

        /// <summary>
        /// Starts an empty stack and takes the context assets shipped under the contexts list folder
        /// as the instances of their types.
        /// </summary>
        public static void Load()
        {
            layers.Clear();
            layers.Add(new Layer(false));

            // Resources paths start inside the Resources folder.
            string path = GameContextConstants.RESOURCE_GAMESYSTEM_CONTEXT_LIST_FOLDER.Substring("Resources/".Length);
            foreach (ScriptableObject so in Resources.LoadAll<ScriptableObject>(path))
            {
                IScriptableObjectSingleton singleton = so as IScriptableObjectSingleton;
                if (so is IGameContext && singleton != null)
                {
                    singleton.SetInstance(so);
                }
            }
        }

        /// <summary>
        /// Replaces the context of the top layer at this index: the previous one is disabled, the new
        /// one enabled.
        /// </summary>
        public static void SetContext(IGameContext context, INDEX index = INDEX.MAIN)
        {
            if (SetLayerContext(Current, context, index, true))
            {
                UpdateContext();
            }
        }

        /// <summary>
        /// Replaces the context of the first layer at this index. While layers cover it, the new
        /// context is only enabled once they are removed.
        /// </summary>
        public static void SetFirstLayerContext(IGameContext context, INDEX index = INDEX.MAIN)
        {
            if (SetLayerContext(layers[0], context, index, layers.Count == 1))
            {
                UpdateContext();
            }
        }

        /// <summary>
        /// Disables the contexts of the top layer and pushes a new layer holding this context.
        /// </summary>
        public static void AddLayer(IGameContext context, INDEX index = INDEX.MAIN)
        {
            Push(new Layer(false));
            SetLayerContext(Current, context, index, true);
            UpdateContext();
        }

        /// <summary>
        /// Removes the top layer when it holds this context, and enables the layer below. With
        /// andAbove, the highest layer holding the context goes wherever it is, together with the
        /// layers above it. Otherwise nothing changes.
        /// </summary>
        public static void RemoveLayer(IGameContext context, bool andAbove = false)
        {
            int position = FindLayer(layer => Contains(layer, context));
            if (position < 0 || (!andAbove && position != layers.Count - 1))
            {
                return;
            }

            RemoveLayersFrom(position);
            UpdateContext();
        }

        /// <summary>
        /// Pushes a layer with no context, so that nothing below it stays active.
        /// </summary>
        public static void AddTemporaryLayer()
        {
            Push(new Layer(true));
            UpdateContext();
        }

        /// <summary>
        /// Removes the highest temporary layer, with the layers still above it.
        /// </summary>
        public static void RemoveTemporaryLayer()
        {
            int position = FindLayer(layer => layer.temporary);
            if (position < 0)
            {
                return;
            }

            RemoveLayersFrom(position);
            UpdateContext();
        }

        /// <summary>
        /// Whether the layer holds the context at any index. A negative layer is the top one; else
        /// layers count from the first, 0.
        /// </summary>
        public static bool HasContext(IGameContext context, int layer = -1)
        {
            if (layer < 0)
            {
                layer = layers.Count - 1;
            }

            return layer < layers.Count && Contains(layers[layer], context);
        }

        /// <summary>
        /// Disables the active contexts and removes every layer. Silent skips OnUpdateContext.
        /// </summary>
        public static void ResetContexts(bool silent = false)
        {
            RemoveLayersFrom(0);

            if (!silent)
            {
                UpdateContext();
            }
        }

        /// <summary>
        /// Removes every layer and starts again from this context. Typed on the context class, so a
        /// context (an engine object, which also converts to bool) is not taken for the silent flag.
        /// </summary>
        public static void ResetContexts<T>(GameContext<T> context) where T : GameContext<T>
        {
            RemoveLayersFrom(0);
            SetLayerContext(Current, context, INDEX.MAIN, true);
            UpdateContext();
        }

        /// <summary>
        /// One line per layer, the top one first.
        /// </summary>
        public static string GetLogStringContexts()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = layers.Count - 1; i >= 0; i--)
            {
                builder.Append("Layer ").Append(i);
                if (layers[i].temporary)
                {
                    builder.Append(" (temporary)");
                }
                builder.Append(":");

                foreach (INDEX index in Enum.GetValues(typeof(INDEX)))
                {
                    IGameContext context = layers[i].contexts[(int) index];
                    builder.Append(" ").Append(index).Append(" = ").Append(context != null ? context.GetType().Name : "-");
                }
                builder.AppendLine();
            }
            return builder.ToString();
        }

        private static bool SetLayerContext(Layer layer, IGameContext context, INDEX index, bool active)
        {
            IGameContext previous = layer.contexts[(int) index];
            if (previous == context)
            {
                return false;
            }

            layer.contexts[(int) index] = context;
            if (active)
            {
                if (previous != null)
                {
                    previous.Disable(index);
                }
                if (context != null)
                {
                    context.Enable(index);
                }
            }
            return true;
        }

        private static void Push(Layer layer)
        {
            ForEachContext(Current, (context, index) => context.Disable(index));
            layers.Add(layer);
        }

        /// <summary>
        /// Removes the layers from this position to the top: the top one is disabled, every one is
        /// told it leaves, and the layer left on top is enabled.
        /// </summary>
        private static void RemoveLayersFrom(int position)
        {
            int top = layers.Count - 1;
            for (int i = top; i >= position; i--)
            {
                Layer layer = layers[i];
                if (i == top)
                {
                    ForEachContext(layer, (context, index) => context.Disable(index));
                }
                layers.RemoveAt(i);
                ForEachContext(layer, (context, index) => context.RemoveLayer());
            }

            if (layers.Count == 0)
            {
                layers.Add(new Layer(false));
            }
            else
            {
                ForEachContext(Current, (context, index) => context.Enable(index));
            }
        }

        private static int FindLayer(Predicate<Layer> match)
        {
            for (int i = layers.Count - 1; i >= 0; i--)
            {
                if (match(layers[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        private static bool Contains(Layer layer, IGameContext context)
        {
            return context != null && Array.IndexOf(layer.contexts, context) >= 0;
        }

        private static void ForEachContext(Layer layer, Action<IGameContext, INDEX> action)
        {
            foreach (INDEX index in Enum.GetValues(typeof(INDEX)))
            {
                IGameContext context = layer.contexts[(int) index];
                if (context != null)
                {
                    action(context, index);
                }
            }
        }

        private static void UpdateContext()
        {
            if (OnUpdateContext != null)
            {
                OnUpdateContext();
            }
        }
    }
}
