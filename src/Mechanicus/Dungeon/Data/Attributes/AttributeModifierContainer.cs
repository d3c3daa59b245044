using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// The attributes of one owner: base attributes (at most one per class, added with Add) and
	/// modifiers (any number, added with AddModifier) that change the base value of their class.
	/// Modifiers are held by reference, so changing a modifier's value later is seen at once.
	/// </summary>
	[Serializable]
	public class AttributeModifierContainer
	{
		// -------------------------------------------------------------------------------------------------------------
		// --- Fields

		[SerializeField]
		private List<Attribute> attributes = new List<Attribute>();

		[SerializeField]
		private List<Attribute> modifiers = new List<Attribute>();

		/// <summary>
		/// Base attributes by class; not saved, rebuilt on first lookup after a load.
		/// </summary>
		[NonSerialized]
		private Dictionary<Type, Attribute> cache;

		// -------------------------------------------------------------------------------------------------------------
		// --- Base attributes

		/// <summary>
		/// Sets the base attribute of this class; one already held of the same class is replaced.
		/// Null is ignored.
		/// </summary>
		public void Add(Attribute attribute)
		{
			if (attribute == null)
			{
				return;
			}

			EnsureLists();
			for (int i = this.attributes.Count - 1; i >= 0; i--)
			{
				if (this.attributes[i] == null || this.attributes[i].GetType() == attribute.GetType())
				{
					this.attributes.RemoveAt(i);
				}
			}

			this.attributes.Add(attribute);
			if (this.cache != null)
			{
				this.cache[attribute.GetType()] = attribute;
			}
		}

		/// <summary>
		/// The base attribute of class T, or null when there is none.
		/// </summary>
		[CanBeNull]
		public T Get<T>() where T : Attribute
		{
			return (T)Get(typeof(T));
		}

		[CanBeNull]
		public Attribute Get(Type type)
		{
			if (type == null)
			{
				return null;
			}

			if (this.cache == null)
			{
				CacheData();
			}

			Attribute attribute;
			if (this.cache.TryGetValue(type, out attribute))
			{
				return attribute;
			}

			// A subclass of the requested class also answers.
			foreach (Attribute a in this.attributes)
			{
				if (type.IsInstanceOfType(a))
				{
					return a;
				}
			}

			return null;
		}

		/// <summary>
		/// The attribute of class T held here: the base attribute when there is one, otherwise
		/// the first modifier of that class; null when neither exists.
		/// </summary>
		[CanBeNull]
		public Attribute Has<T>() where T : Attribute
		{
			Attribute attribute = Get<T>();
			if (attribute != null)
			{
				return attribute;
			}

			EnsureLists();
			foreach (Attribute modifier in this.modifiers)
			{
				if (modifier is T)
				{
					return modifier;
				}
			}

			return null;
		}

		/// <summary>
		/// Every base attribute.
		/// </summary>
		public IEnumerable<Attribute> GetAll()
		{
			EnsureLists();
			return this.attributes;
		}

		/// <summary>
		/// The value of class T: its base value (0 without a base attribute) with every modifier
		/// of that class held here, plus the extra modifiers given, applied to it.
		/// </summary>
		public float GetValue<T>(IEnumerable<Attribute> extraModifiers = null) where T : Attribute
		{
			return GetValue(typeof(T), extraModifiers);
		}

		public float GetValue(Type type, IEnumerable<Attribute> extraModifiers = null)
		{
			EnsureLists();
			Attribute attribute = Get(type);
			float baseValue = attribute != null ? attribute.GetRawValue() : 0f;

			IEnumerable<Attribute> allModifiers = this.modifiers;
			if (extraModifiers != null)
			{
				allModifiers = allModifiers.Concat(extraModifiers);
			}

			return Attribute.Apply(baseValue, type, allModifiers);
		}

		/// <summary>
		/// Rebuilds the lookup of base attributes by class.
		/// </summary>
		public void CacheData()
		{
			EnsureLists();
			this.cache = new Dictionary<Type, Attribute>();
			foreach (Attribute attribute in this.attributes)
			{
				if (attribute != null)
				{
					this.cache[attribute.GetType()] = attribute;
				}
			}
		}

		// -------------------------------------------------------------------------------------------------------------
		// --- Modifiers

		public void AddModifier(Attribute modifier)
		{
			if (modifier == null)
			{
				return;
			}

			EnsureLists();
			this.modifiers.Add(modifier);
		}

		public void AddModifiers(IEnumerable<Attribute> modifiersToAdd)
		{
			if (modifiersToAdd == null)
			{
				return;
			}

			// Copied first, so a sequence read from this same container can be passed.
			foreach (Attribute modifier in modifiersToAdd.ToList())
			{
				AddModifier(modifier);
			}
		}

		/// <summary>
		/// Removes that modifier object; when it is not held, an equal copy (same class, guid, type
		/// and value) is removed instead. Returns whether one was removed.
		/// </summary>
		public bool RemoveModifier(Attribute modifier)
		{
			if (modifier == null)
			{
				return false;
			}

			EnsureLists();
			for (int i = 0; i < this.modifiers.Count; i++)
			{
				if (ReferenceEquals(this.modifiers[i], modifier))
				{
					this.modifiers.RemoveAt(i);
					return true;
				}
			}

			for (int i = 0; i < this.modifiers.Count; i++)
			{
				if (modifier.IsSameModifier(this.modifiers[i]))
				{
					this.modifiers.RemoveAt(i);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The sequence is read in full before anything is removed, so a query over this
		/// container's own modifiers can be passed.
		/// </summary>
		public void RemoveModifiers(IEnumerable<Attribute> modifiersToRemove)
		{
			if (modifiersToRemove == null)
			{
				return;
			}

			foreach (Attribute modifier in modifiersToRemove.ToList())
			{
				RemoveModifier(modifier);
			}
		}

		/// <summary>
		/// The first modifier carrying that guid, or null.
		/// </summary>
		[CanBeNull]
		public Attribute GetModifier(Guid guid)
		{
			EnsureLists();
			foreach (Attribute modifier in this.modifiers)
			{
				if (modifier != null && modifier.GetGuid() == guid)
				{
					return modifier;
				}
			}

			return null;
		}

		public IEnumerable<Attribute> GetAllModifiers()
		{
			EnsureLists();
			return this.modifiers;
		}

		public bool HasModifier(Attribute modifier)
		{
			EnsureLists();
			return this.modifiers.Contains(modifier);
		}

		private void EnsureLists()
		{
			if (this.attributes == null)
			{
				this.attributes = new List<Attribute>();
			}

			if (this.modifiers == null)
			{
				this.modifiers = new List<Attribute>();
			}
		}
	}
}
