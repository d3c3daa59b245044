using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// One numeric characteristic of a unit, skill or equipment (damage, critical rate, range...).
	/// Held in an AttributeModifierContainer either as a base value or as a modifier; a modifier
	/// is applied to the base value of the same attribute class according to its TYPE.
	/// </summary>
	[Serializable]
	public abstract class Attribute : ICloneable
	{
		// -------------------------------------------------------------------------------------------------------------
		// --- Types

		/// <summary>
		/// How a modifier combines with the base value: every ADD is summed onto the base, then
		/// the result is multiplied by every MULTIPLY. Base 5, ADD 2 and MULTIPLY 2 give 14.
		/// </summary>
		public enum TYPE
		{
			ADD,
			MULTIPLY
		}

		// -------------------------------------------------------------------------------------------------------------
		// --- Fields

		[SerializeField]
		private float value;

		[SerializeField]
		private TYPE type = TYPE.ADD;

		/// <summary>
		/// Links a modifier to whatever added it (usually a buff), so it can be found and removed
		/// again by that guid.
		/// </summary>
		[SerializeField]
		private Guid guid;

		// -------------------------------------------------------------------------------------------------------------
		// --- Initialization

		protected Attribute()
		{
		}

		protected Attribute(float value)
		{
			this.value = value;
		}

		/// <summary>
		/// Builds an ADD attribute of class T carrying the given guid and value.
		/// </summary>
		public static T CreateDefault<T>(Guid guid, float value) where T : Attribute, new()
		{
			T attribute = new T();
			attribute.guid = guid;
			attribute.value = value;
			attribute.type = TYPE.ADD;
			return attribute;
		}

		// -------------------------------------------------------------------------------------------------------------
		// --- Methods

		public Guid GetGuid()
		{
			return this.guid;
		}

		public void SetGuid(Guid guid)
		{
			this.guid = guid;
		}

		/// <summary>
		/// Returns this attribute so the call can be chained after the constructor.
		/// </summary>
		public Attribute SetType(TYPE type)
		{
			this.type = type;
			return this;
		}

		public void SetValue(float value)
		{
			this.value = value;
		}

		/// <summary>
		/// The stored value, whatever modifiers exist.
		/// </summary>
		public float GetRawValue()
		{
			return this.value;
		}

		/// <summary>
		/// The stored value with the given modifiers applied: only modifiers of this attribute's
		/// class are used, ADD ones summed first and MULTIPLY ones applied to that sum. Without
		/// modifiers this is the raw value.
		/// </summary>
		public float GetValue(IEnumerable<Attribute> modifiers = null)
		{
			return Apply(this.value, this.GetType(), modifiers);
		}

		/// <summary>
		/// Applies to baseValue every modifier of the given attribute class, ADD before MULTIPLY.
		/// </summary>
		public static float Apply(float baseValue, Type attributeType, IEnumerable<Attribute> modifiers)
		{
			if (modifiers == null)
			{
				return baseValue;
			}

			float added = 0f;
			float multiplier = 1f;
			foreach (Attribute modifier in modifiers)
			{
				if (modifier == null || !attributeType.IsInstanceOfType(modifier))
				{
					continue;
				}

				switch (modifier.type)
				{
					case TYPE.ADD:
						added += modifier.value;
						break;
					case TYPE.MULTIPLY:
						multiplier *= modifier.value;
						break;
				}
			}

			return (baseValue + added) * multiplier;
		}

		/// <summary>
		/// True when both are the same attribute class with the same guid, type and value, which is
		/// how a copy of a modifier is recognised when the original object is not at hand.
		/// </summary>
		public bool IsSameModifier(Attribute other)
		{
			if (other == null)
			{
				return false;
			}

			return other.GetType() == this.GetType()
				&& other.guid == this.guid
				&& other.type == this.type
				&& Mathf.Approximately(other.value, this.value);
		}

		/// <summary>
		/// A copy of the same class with the same value, type and guid.
		/// </summary>
		public virtual object Clone()
		{
			Attribute copy = (Attribute)Activator.CreateInstance(this.GetType(), true);
			copy.value = this.value;
			copy.type = this.type;
			copy.guid = this.guid;
			return copy;
		}

		public override string ToString()
		{
			return this.GetType().Name + "(" + this.type + " " + this.value + ")";
		}
	}
}
