using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Utils
{
	/// <summary>
	/// Random picks and orders, drawn from the engine's random generator (so a seed replays them).
	/// </summary>
	public static class ListExtensions
	{
		/// <summary>
		/// One element at random; the default value for an empty list.
		/// </summary>
		public static T GetRandom<T>(this IList<T> list)
		{
			if (list == null || list.Count == 0)
				return default(T);
			return list[Random.Range(0, list.Count)];
		}

		/// <summary>
		/// Shuffles the list in place (Fisher-Yates).
		/// </summary>
		public static void Shuffle<T>(this IList<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				T swap = list[i];
				list[i] = list[j];
				list[j] = swap;
			}
		}
	}
}
