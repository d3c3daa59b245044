/*
 * Serializable min and max pairs for float and int. The Min and Max getters return the bounds in
 * sorted order even when the stored values are inverted, while the setters store raw values. The
 * int version treats max as inclusive for random picks and for Contains.
 */
using System;
using UnityEngine;

namespace ZenveVik.Utils
{
	[Serializable]
	public class ValueRangeFloat
	{
		[SerializeField] float min = 0;
		[SerializeField] float max;

		public ValueRangeFloat() { }

		public ValueRangeFloat(float min, float max) {
			this.min = min;
			this.max = max;
		}

		public float Min {
			// With min 5 and max 2 stored, Min returns 2 and Max returns 5.
			get { return (min > max ? max : min); }
			set { this.min = value; }
		}

		public float Max {
			get { return (max < min ? min : max); }
			set { this.max = value; }
		}

		public float GetAvg()
		{
			return (Min + Max) / 2;
		}

		public float GetRandom()
		{
			// Reads the raw fields, not the sorted getters.
			return UnityEngine.Random.Range(min, max);
		}

		public string GetText() {
			float min = Min;
			float max = Max;
			// Prints one number when the bounds match ("2"), otherwise "min-max" ("1.5-3").
			return (min >= max ? min.ToString() : min + "-" + max);
		}

		public override string ToString()
		{
			return base.ToString() + " min:" + this.Min + " max:" + this.Max;
		}
	}

	[Serializable]
	public class ValueRangeInt
	{
		[SerializeField] int min = 0;
		[SerializeField] int max;

		public ValueRangeInt() { }

		public ValueRangeInt(int min, int max) {
			this.min = min;
			this.max = max;
		}

		public int Min {
			get { return (min > max ? max : min); }
			set { this.min = value; }
		}

		public int Max {
			get { return (max < min ? min : max); }
			set { this.max = value; }
		}

		public float GetAvg()
		{
			// Dividing by 2f keeps the fraction: 1 and 2 average to 1.5, not 1.
			return (Min + Max) / 2f;
		}

		public int GetRandom()
		{
			// The int Range excludes its upper bound, so +1 makes max reachable: min 1 and max 3
			// gives 1, 2 or 3.
			return UnityEngine.Random.Range(min, max + 1);
		}

		public string GetText() {
			int min = Min;
			int max = Max;
			return (min.Equals(max) ? min.ToString() : min + "-" + max);
		}

		public override string ToString()
		{
			return base.ToString() + " min:" + this.Min + " max:" + this.Max;
		}

		public bool Contains(int value) {
			// Uses the raw fields, so an inverted range (min 5, max 2) contains no value.
			return (value >= min && value <= max);
		}
	}
}
