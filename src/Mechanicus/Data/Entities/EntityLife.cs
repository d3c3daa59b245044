using System;
using Mechanicus.Dungeon.Data.Attributes;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Health and the two armours of a unit. The raw maxima are the values set on the unit's data
	/// asset; the maxima in use start from them and can be changed at run time (by attributes or
	/// buffs), and the current values always stay between 0 and their maximum.
	/// </summary>
	[Serializable]
	public class EntityLife : ICloneable
	{
		#region Nested Types

		public enum TYPE
		{
			HEALTH,
			ARMOR_PHYSICAL,
			ARMOR_ENERGETIC
		}

		#endregion

		#region Fields

		[SerializeField]
		private int health = 1;

		[SerializeField]
		private int armorPhysical;

		[SerializeField]
		private int armorEnergetic;

		/// <summary>
		/// Maxima in use and current values, indexed by TYPE; empty until first used, when both are
		/// taken from the raw maxima.
		/// </summary>
		[SerializeField, HideInInspector]
		private int[] maxima;

		[SerializeField, HideInInspector]
		private int[] currents;

		#endregion

		#region Constructors

		public EntityLife()
		{
		}

		#endregion

		#region Raw maxima

		/// <summary>
		/// The maximum written on the data asset, before any run-time change.
		/// </summary>
		public int GetRawMax(TYPE type)
		{
			switch (type)
			{
				case TYPE.HEALTH:
					return health;
				case TYPE.ARMOR_PHYSICAL:
					return armorPhysical;
				case TYPE.ARMOR_ENERGETIC:
					return armorEnergetic;
			}

			return 0;
		}

		#endregion

		#region Maxima

		public int GetMax(TYPE type)
		{
			EnsureValues();
			return maxima[(int)type];
		}

		/// <summary>
		/// Sets the maximum in use; the current value is lowered to it when above.
		/// </summary>
		public void SetMax(TYPE type, int value)
		{
			EnsureValues();
			maxima[(int)type] = Mathf.Max(0, value);
			currents[(int)type] = Mathf.Min(currents[(int)type], maxima[(int)type]);
		}

		/// <summary>
		/// Raises the maximum and the current value by the same amount, e.g. 10/12 with +3 gives
		/// 13/15. The health of a dead unit stays at 0: a higher maximum does not bring it back.
		/// </summary>
		public void IncreaseMax(TYPE type, int value)
		{
			if (value <= 0)
			{
				DecreaseMax(type, -value);
				return;
			}

			EnsureValues();
			bool dead = IsDead();
			maxima[(int)type] += value;
			if (type != TYPE.HEALTH || !dead)
			{
				currents[(int)type] += value;
			}
		}

		/// <summary>
		/// Lowers the maximum, never under 0; the current value only drops when it would be above
		/// the new maximum, e.g. 10/12 with -3 gives 9/9.
		/// </summary>
		public void DecreaseMax(TYPE type, int value)
		{
			if (value <= 0)
			{
				return;
			}

			SetMax(type, GetMax(type) - value);
		}

		/// <summary>
		/// Takes the maxima from the owner's maximum attributes (health, physical and energetic
		/// armour) when it has them; the current values are kept, within the new maxima. Returns
		/// this life.
		/// </summary>
		public EntityLife SetMaxFrom(IAttributable attributable)
		{
			if (attributable == null || attributable.GetAttributes() == null)
			{
				return this;
			}

			AttributeModifierContainer attributes = attributable.GetAttributes();
			if (attributes.Has<AttributeHPMax>() != null)
			{
				SetMax(TYPE.HEALTH, Mathf.RoundToInt(attributes.GetValue<AttributeHPMax>()));
			}

			if (attributes.Has<AttributeArmorPhysicalMax>() != null)
			{
				SetMax(TYPE.ARMOR_PHYSICAL, Mathf.RoundToInt(attributes.GetValue<AttributeArmorPhysicalMax>()));
			}

			if (attributes.Has<AttributeArmorEnergeticMax>() != null)
			{
				SetMax(TYPE.ARMOR_ENERGETIC, Mathf.RoundToInt(attributes.GetValue<AttributeArmorEnergeticMax>()));
			}

			return this;
		}

		#endregion

		#region Current values

		public int Get(TYPE type)
		{
			EnsureValues();
			return currents[(int)type];
		}

		/// <summary>
		/// Sets the current value, kept between 0 and the maximum.
		/// </summary>
		public void Set(TYPE type, int value)
		{
			EnsureValues();
			currents[(int)type] = Mathf.Clamp(value, 0, maxima[(int)type]);
		}

		/// <summary>
		/// Adds up to the maximum and returns the amount really added, e.g. 8/10 with +5 gives 10
		/// and returns 2.
		/// </summary>
		public int Increase(TYPE type, int value)
		{
			if (value <= 0)
			{
				return 0;
			}

			int before = Get(type);
			Set(type, before + value);
			return Get(type) - before;
		}

		/// <summary>
		/// Removes down to 0 and returns the amount really removed, e.g. 3 with -5 gives 0 and
		/// returns 3.
		/// </summary>
		public int Decrease(TYPE type, int value)
		{
			if (value <= 0)
			{
				return 0;
			}

			int before = Get(type);
			Set(type, before - value);
			return before - Get(type);
		}

		/// <summary>
		/// Fills a value back to its maximum.
		/// </summary>
		public void Refill(TYPE type)
		{
			Set(type, GetMax(type));
		}

		/// <summary>
		/// Maxima back to the raw maxima and every value full.
		/// </summary>
		public void Reset()
		{
			maxima = new int[3];
			currents = new int[3];
			foreach (TYPE type in Enum.GetValues(typeof(TYPE)))
			{
				maxima[(int)type] = GetRawMax(type);
				currents[(int)type] = maxima[(int)type];
			}
		}

		public bool IsFull(TYPE type)
		{
			return Get(type) >= GetMax(type);
		}

		public bool IsEmpty(TYPE type)
		{
			return Get(type) <= 0;
		}

		public bool IsDead()
		{
			return IsEmpty(TYPE.HEALTH);
		}

		#endregion

		#region Clone

		public object Clone()
		{
			EnsureValues();
			EntityLife copy = new EntityLife();
			copy.health = health;
			copy.armorPhysical = armorPhysical;
			copy.armorEnergetic = armorEnergetic;
			copy.maxima = (int[])maxima.Clone();
			copy.currents = (int[])currents.Clone();
			return copy;
		}

		#endregion

		private void EnsureValues()
		{
			int count = Enum.GetValues(typeof(TYPE)).Length;
			if (maxima == null || currents == null || maxima.Length != count || currents.Length != count)
			{
				Reset();
			}
		}

		public override string ToString()
		{
			return string.Format("HP {0}/{1}, armour {2}/{3} physical, {4}/{5} energetic",
				Get(TYPE.HEALTH), GetMax(TYPE.HEALTH),
				Get(TYPE.ARMOR_PHYSICAL), GetMax(TYPE.ARMOR_PHYSICAL),
				Get(TYPE.ARMOR_ENERGETIC), GetMax(TYPE.ARMOR_ENERGETIC));
		}
	}
}
