using System;
using System.Collections.Generic;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Saved progress of a cinematic: the indexes, in the cinematic's step list, of the steps
	/// already played.
	/// </summary>
	[Serializable]
	public class CinematicData
	{
		public List<int> stepsDone = new List<int>();

		public bool IsDone(int index)
		{
			return this.stepsDone != null && this.stepsDone.Contains(index);
		}

		public void SetDone(int index)
		{
			if (this.stepsDone == null)
			{
				this.stepsDone = new List<int>();
			}

			if (!this.stepsDone.Contains(index))
			{
				this.stepsDone.Add(index);
			}
		}
	}
}
