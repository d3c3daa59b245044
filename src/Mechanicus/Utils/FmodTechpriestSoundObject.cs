using System.Collections.Generic;
using UnityEngine;
using ZenveVik.Utils.Fmod;

namespace Mechanicus.Utils
{
	/// <summary>
	/// A sound of an animation event that has one variant per techpriest: the variant is picked by
	/// the techpriest's index, and the first one is the sound played when no index is given.
	/// </summary>
	[CreateAssetMenu(menuName = "Sound/Techpriest Sound Object")]
	public class FmodTechpriestSoundObject : ScriptableObject, IFmodSoundObject
	{
		[SerializeField]
		private List<string> fmodEvents = new List<string>();

		public int Count
		{
			get { return fmodEvents != null ? fmodEvents.Count : 0; }
		}

		public string GetFmodEventName()
		{
			return GetFmodEventName(0);
		}

		/// <summary>
		/// The event of the techpriest of that index; indices past the list start over from the
		/// first variant. Empty when there is no variant.
		/// </summary>
		public string GetFmodEventName(int index)
		{
			if (Count == 0)
			{
				return string.Empty;
			}

			int position = index % fmodEvents.Count;
			if (position < 0)
			{
				position += fmodEvents.Count;
			}
			return fmodEvents[position] ?? string.Empty;
		}
	}
}
