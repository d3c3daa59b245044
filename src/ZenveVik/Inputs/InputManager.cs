using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Inputs
{
	/// <summary>
	/// Passes the raw inputs of the providers to the current input contexts.
	/// There is one context of each type, made the first time it is named and kept afterwards, so
	/// listeners may subscribe to its interpreters before it is set. The manager holds a current
	/// context per slot (see InputType); setting a context in a slot enables it and disables the one
	/// it replaces, unless that one is still current in another slot; a context set again in its
	/// slot starts over. Each frame, while the providers are active, every provider reads its device
	/// and each raw input reaches the current contexts, each context once, in slot order.
	/// The manager starts on first use: it makes an object, kept across scenes, that ticks it each
	/// frame, and one provider of each kind of InputProvider the game defines.
	/// </summary>
	public static class InputManager
	{
		//------------------------------------------------------------------------------------------
		// Nested types
		//------------------------------------------------------------------------------------------

		private sealed class Runner : MonoBehaviour
		{
			private void Update()
			{
				InputManager.Tick();
			}
		}

		//------------------------------------------------------------------------------------------
		// Fields
		//------------------------------------------------------------------------------------------

		private static readonly Dictionary<Type, InputContext> contexts = new Dictionary<Type, InputContext>();
		private static readonly List<InputProvider> providers = new List<InputProvider>();

		private static InputContext[] slots = new InputContext[0];

		private static Runner runner;
		private static bool runnerCreated;
		private static bool providersActive = true;

		//------------------------------------------------------------------------------------------
		// Properties
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// True once the manager runs: some part of the game has used it and its frame object is
		/// alive.
		/// </summary>
		public static bool isEnabled
		{
			get { return runner != null; }
		}

		//------------------------------------------------------------------------------------------
		// Contexts
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// The interpreter U of the context T, both made if needed.
		/// </summary>
		public static U Get<T, U>() where T : InputContext where U : InputInterpreter
		{
			return GetContext<T>().Get<U>();
		}

		/// <summary>
		/// The context of type T, made and initialized the first time.
		/// </summary>
		public static T GetContext<T>() where T : InputContext
		{
			return (T)GetContext(typeof(T));
		}

		public static InputContext GetContext(Type type)
		{
			EnsureStarted();

			InputContext context;
			if (contexts.TryGetValue(type, out context))
			{
				return context;
			}

			if (type == null || !typeof(InputContext).IsAssignableFrom(type) || type.IsAbstract)
			{
				throw new ArgumentException(type + " is not an input context that can be made.");
			}

			context = (InputContext)Activator.CreateInstance(type);
			contexts[type] = context;
			context.Initialize();
			return context;
		}

		/// <summary>
		/// Makes the context of type T the current one of the slot.
		/// </summary>
		public static void SetContext<T>(int index = InputType.Keyboard) where T : InputContext
		{
			SetContext(GetContext<T>(), index);
		}

		/// <summary>
		/// Makes the context the current one of the slot; a null context empties the slot. The
		/// context it replaces is disabled, unless it is still current in another slot.
		/// </summary>
		public static void SetContext(InputContext context, int index = InputType.Keyboard)
		{
			EnsureStarted();
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", index, "A slot index is never negative.");
			}
			EnsureSlot(index);

			if (context == null)
			{
				context = GetContext<InputContextNone>();
			}

			InputContext previous = slots[index];
			if (previous == context)
			{
				// Set again, the context starts over: its interpreters listen again to what they
				// had been removed from (see InputEvents.Clean) and forget the inputs in progress.
				context.Disable();
				context.Enable();
				return;
			}

			slots[index] = context;
			if (previous != null && !IsCurrent(previous))
			{
				previous.Disable();
			}
			context.Enable();
		}

		/// <summary>
		/// The current context of each slot, in slot order; an empty slot gives InputContextNone.
		/// </summary>
		public static IEnumerable<InputContext> GetAllContexts()
		{
			EnsureStarted();
			return (InputContext[])slots.Clone();
		}

		/// <summary>
		/// Sets the slots back to the contexts given, in slot order, as GetAllContexts gave them;
		/// slots beyond the list are emptied.
		/// </summary>
		public static void SetAllContexts(IEnumerable<InputContext> contexts)
		{
			EnsureStarted();
			List<InputContext> list = contexts != null ? new List<InputContext>(contexts) : new List<InputContext>();
			int count = Math.Max(list.Count, slots.Length);
			for (int i = 0; i < count; i++)
			{
				SetContext(i < list.Count ? list[i] : null, i);
			}
		}

		/// <summary>
		/// Removes the listeners of every interpreter of the context T.
		/// </summary>
		public static void CleanEvents<T>() where T : InputContext
		{
			GetContext<T>().CleanEvents();
		}

		//------------------------------------------------------------------------------------------
		// Providers
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// Switches the providers on or off. While they are off the contexts stay as they are but
		/// receive no raw input; events the interface sends on its own still reach the
		/// interpreters.
		/// </summary>
		public static void SetProviderActive(bool active)
		{
			EnsureStarted();
			providersActive = active;
			foreach (InputProvider provider in providers)
			{
				provider.SetActive(active);
			}
		}

		/// <summary>
		/// Adds a provider of raw inputs besides those the manager made; a provider is added once.
		/// </summary>
		public static void AddProvider(InputProvider provider)
		{
			EnsureStarted();
			if (provider == null || providers.Contains(provider))
			{
				return;
			}

			provider.Init();
			provider.SetActive(providersActive);
			provider.OnInputAction += TriggerInputAction;
			provider.OnInputRange += TriggerInputRange;
			providers.Add(provider);
		}

		public static void RemoveProvider(InputProvider provider)
		{
			if (provider == null || !providers.Remove(provider))
			{
				return;
			}

			provider.OnInputAction -= TriggerInputAction;
			provider.OnInputRange -= TriggerInputRange;
		}

		/// <summary>
		/// Ticks every provider, which passes the inputs of this frame to the current contexts.
		/// Called each frame by the manager's object.
		/// </summary>
		public static void Tick()
		{
			if (!providersActive)
			{
				return;
			}

			foreach (InputProvider provider in providers.ToArray())
			{
				provider.Tick();
			}
		}

		//------------------------------------------------------------------------------------------
		// Dispatch
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// Passes a raw action to the current contexts, as a provider does.
		/// </summary>
		public static void TriggerInputAction(InputEnum.RAW raw, bool overUi)
		{
			foreach (InputContext context in GetDistinctCurrentContexts())
			{
				context.TriggerInputAction(raw, overUi);
			}
		}

		/// <summary>
		/// Passes a raw range to the current contexts, as a provider does.
		/// </summary>
		public static void TriggerInputRange(InputEnum.RAW raw, float value, bool overUi)
		{
			foreach (InputContext context in GetDistinctCurrentContexts())
			{
				context.TriggerInputRange(raw, value, overUi);
			}
		}

		//------------------------------------------------------------------------------------------
		// Internal
		//------------------------------------------------------------------------------------------

		private static List<InputContext> GetDistinctCurrentContexts()
		{
			List<InputContext> result = new List<InputContext>(slots.Length);
			foreach (InputContext context in slots)
			{
				if (context != null && !result.Contains(context))
				{
					result.Add(context);
				}
			}
			return result;
		}

		private static bool IsCurrent(InputContext context)
		{
			foreach (InputContext current in slots)
			{
				if (current == context)
				{
					return true;
				}
			}
			return false;
		}

		private static void EnsureSlot(int index)
		{
			int length = Math.Max(InputType.Count, index + 1);
			if (slots.Length >= length)
			{
				return;
			}

			InputContext[] grown = new InputContext[length];
			Array.Copy(slots, grown, slots.Length);
			slots = grown;

			InputContext none = GetContext<InputContextNone>();
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i] == null)
				{
					slots[i] = none;
				}
			}
			none.Enable();
		}

		/// <summary>
		/// Makes the frame object and the providers on first use. When the object is found
		/// destroyed (the whole world was torn down), the contexts and providers it ran are dropped
		/// and made again.
		/// </summary>
		private static void EnsureStarted()
		{
			if (runner != null)
			{
				return;
			}

			if (runnerCreated)
			{
				DropState();
			}

			GameObject runnerObject = new GameObject("InputManager");
			UnityEngine.Object.DontDestroyOnLoad(runnerObject);
			runner = runnerObject.AddComponent<Runner>();
			runnerCreated = true;

			EnsureSlot(InputType.Count - 1);
			CreateProviders();
		}

		/// <summary>
		/// One provider of each concrete InputProvider type of the game, in name order.
		/// </summary>
		private static void CreateProviders()
		{
			List<Type> types = new List<Type>();
			foreach (Type type in typeof(InputProvider).Assembly.GetTypes())
			{
				if (!type.IsAbstract && typeof(InputProvider).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
				{
					types.Add(type);
				}
			}
			types.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));

			foreach (Type type in types)
			{
				AddProvider((InputProvider)Activator.CreateInstance(type));
			}
		}

		private static void DropState()
		{
			foreach (InputProvider provider in providers.ToArray())
			{
				RemoveProvider(provider);
			}
			foreach (InputContext context in contexts.Values)
			{
				context.Disable();
			}
			contexts.Clear();
			slots = new InputContext[0];
			providersActive = true;
		}
	}
}
