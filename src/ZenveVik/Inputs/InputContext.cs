using System;
using System.Collections.Generic;

namespace ZenveVik.Inputs
{
	/// <summary>
	/// A set of input interpreters that are on together, one of each type. Subclasses list theirs
	/// in SetupInterpreters; Get also adds an interpreter the first time it is asked for, so every
	/// interpreter a listener subscribes to exists. An interpreter's dependencies are added before
	/// it. Raw inputs reach the interpreters only while the context is enabled, in the order they
	/// were added.
	/// </summary>
	public abstract class InputContext
	{
		private readonly Dictionary<Type, InputInterpreter> interpreters = new Dictionary<Type, InputInterpreter>();
		private readonly List<InputInterpreter> ordered = new List<InputInterpreter>();

		private bool isInitialized;
		private bool isEnabled;

		/// <summary>
		/// Adds the interpreters of this context, with Add.
		/// </summary>
		protected virtual void SetupInterpreters()
		{
		}

		public void Initialize()
		{
			if (isInitialized)
			{
				return;
			}

			isInitialized = true;
			SetupInterpreters();
		}

		public T Get<T>() where T : InputInterpreter
		{
			return (T)Get(typeof(T));
		}

		public InputInterpreter Get(Type type)
		{
			Initialize();
			InputInterpreter interpreter;
			if (interpreters.TryGetValue(type, out interpreter))
			{
				return interpreter;
			}

			return Add(type);
		}

		public bool Has<T>() where T : InputInterpreter
		{
			return interpreters.ContainsKey(typeof(T));
		}

		protected T Add<T>() where T : InputInterpreter
		{
			return (T)Get(typeof(T));
		}

		private InputInterpreter Add(Type type)
		{
			if (!typeof(InputInterpreter).IsAssignableFrom(type) || type.IsAbstract)
			{
				throw new ArgumentException(type + " is not an input interpreter that can be made.");
			}

			InputInterpreter interpreter = (InputInterpreter)Activator.CreateInstance(type);
			// Registered before its dependencies are added, so a cycle between two interpreters
			// ends instead of looping.
			interpreters[type] = interpreter;

			IEnumerable<Type> dependencies = interpreter.GetDependencies();
			if (dependencies != null)
			{
				foreach (Type dependency in dependencies)
				{
					if (dependency != null && !interpreters.ContainsKey(dependency))
					{
						Add(dependency);
					}
				}
			}

			ordered.Add(interpreter);
			interpreter.Initialize(this);
			if (isEnabled)
			{
				interpreter.Enable();
			}
			return interpreter;
		}

		public void Enable()
		{
			Initialize();
			if (isEnabled)
			{
				return;
			}

			isEnabled = true;
			foreach (InputInterpreter interpreter in ordered.ToArray())
			{
				interpreter.Enable();
			}
		}

		/// <summary>
		/// Interpreters are turned off in the reverse order, so each one stops listening before the
		/// ones it depends on.
		/// </summary>
		public void Disable()
		{
			if (!isEnabled)
			{
				return;
			}

			isEnabled = false;
			InputInterpreter[] snapshot = ordered.ToArray();
			for (int i = snapshot.Length - 1; i >= 0; i--)
			{
				snapshot[i].Disable();
			}
		}

		/// <summary>
		/// Removes the listeners of every interpreter's events.
		/// </summary>
		public void CleanEvents()
		{
			foreach (InputInterpreter interpreter in ordered.ToArray())
			{
				interpreter.CleanEvents();
			}
		}

		public void TriggerInputAction(InputEnum.RAW raw, bool overUi = false)
		{
			if (!isEnabled)
			{
				return;
			}

			foreach (InputInterpreter interpreter in ordered.ToArray())
			{
				interpreter.TriggerInputAction(raw, overUi);
			}
		}

		public void TriggerInputRange(InputEnum.RAW raw, float value, bool overUi = false)
		{
			if (!isEnabled)
			{
				return;
			}

			foreach (InputInterpreter interpreter in ordered.ToArray())
			{
				interpreter.TriggerInputRange(raw, value, overUi);
			}
		}
	}
}
