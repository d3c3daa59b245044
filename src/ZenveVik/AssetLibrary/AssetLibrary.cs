using System;
using System.Collections.Generic;
using UnityEngine;
using ZenveVik.GameSystems.Libraries;

namespace ZenveVik.AssetLibrary
{
	/// <summary>
	/// Base of the libraries: components holding the configuration and the assets of the game,
	/// one instance per library type. A library registers itself when it wakes up and runs its
	/// Initialize right after, so Get returns it from then on.
	/// </summary>
	public abstract class AssetLibrary : MonoBehaviour
	{
		/// <summary>
		/// The live library of each type, keyed by its exact type.
		/// </summary>
		private static readonly Dictionary<Type, AssetLibrary> libraries = new Dictionary<Type, AssetLibrary>();

		/// <summary>
		/// The library of type T: the registered one, else one found in the loaded scenes, else the
		/// one shipped in the libraries folder of Resources, else a new one on its own object. Each
		/// of the last three is registered, so later calls return it directly.
		/// </summary>
		public static T Get<T>() where T : AssetLibrary
		{
			T library = Find<T>();
			if (library != null)
			{
				return library;
			}

			library = UnityEngine.Object.FindObjectOfType<T>(true);
			if (library == null)
			{
				library = LoadFromResources<T>();
			}
			if (library == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				UnityEngine.Object.DontDestroyOnLoad(go);
				library = go.AddComponent<T>();
			}

			Register(library);
			return library;
		}

		/// <summary>
		/// Makes the library the one Get returns for its type, in place of any earlier one, and
		/// initializes it the first time it is registered.
		/// </summary>
		public static void Register(AssetLibrary library)
		{
			if (library == null)
			{
				return;
			}

			libraries[library.GetType()] = library;
			if (!library.initialized)
			{
				library.initialized = true;
				library.Initialize();
			}
		}

		/// <summary>
		/// Removes the library if it is the one registered for its type.
		/// </summary>
		public static void Unregister(AssetLibrary library)
		{
			if (ReferenceEquals(library, null))
			{
				return;
			}

			AssetLibrary registered;
			if (libraries.TryGetValue(library.GetType(), out registered) && ReferenceEquals(registered, library))
			{
				libraries.Remove(library.GetType());
			}
		}

		private static T Find<T>() where T : AssetLibrary
		{
			AssetLibrary library;
			if (libraries.TryGetValue(typeof(T), out library))
			{
				if (library != null)
				{
					return (T) library;
				}
				// Destroyed with its scene: forget it.
				libraries.Remove(typeof(T));
			}

			// A library registered under a derived type also answers for its base types.
			foreach (KeyValuePair<Type, AssetLibrary> pair in libraries)
			{
				if (pair.Value != null && typeof(T).IsAssignableFrom(pair.Key))
				{
					return (T) pair.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// The library shipped under the libraries list folder of Resources, either as the
		/// component itself or on a prefab. The shipped asset is copied so that the game never
		/// changes it.
		/// </summary>
		private static T LoadFromResources<T>() where T : AssetLibrary
		{
			string path = GameLibraryConstants.RESOURCE_GAMESYSTEM_LIBRARY_LIST_FOLDER.Substring("Resources/".Length);

			GameObject prefab = null;
			foreach (T asset in Resources.LoadAll<T>(path))
			{
				prefab = asset.gameObject;
				break;
			}
			if (prefab == null)
			{
				foreach (GameObject asset in Resources.LoadAll<GameObject>(path))
				{
					if (asset.GetComponent<T>() != null)
					{
						prefab = asset;
						break;
					}
				}
			}
			if (prefab == null)
			{
				return null;
			}

			GameObject go = UnityEngine.Object.Instantiate(prefab);
			go.name = prefab.name;
			UnityEngine.Object.DontDestroyOnLoad(go);
			return go.GetComponent<T>();
		}

		[NonSerialized]
		private bool initialized;

		protected virtual void Awake()
		{
			Register(this);
		}

		protected virtual void OnDestroy()
		{
			Unregister(this);
		}

		/// <summary>
		/// Runs once, when the library is registered; libraries prepare their lookups here.
		/// </summary>
		protected virtual void Initialize()
		{
		}
	}
}
