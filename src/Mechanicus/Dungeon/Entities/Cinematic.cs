using System.Collections.Generic;
using ZenveVik.Interfaces.Triggers;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Scripted scenes of a mission or battle room, played in list order. The first step not yet
	/// done is the current one; it plays when the game reaches its trigger, and the next step
	/// waits until then.
	/// </summary>
	public sealed class Cinematic : SerializedMonoBehaviour, IInitializable
	{
		/// <summary>
		/// Moments of the game at which the cinematic is checked.
		/// </summary>
		public enum TRIGGERS
		{
			DUNGEON_IDLE,
			BATTLE_BEFORE_PLAYING,
			BATTLE_WIN
		}

		[SerializeField]
		private List<CinematicStep> steps = new List<CinematicStep>();

		/// <summary>
		/// Progress of the cinematic; replaced by the saved data when a dungeon save is loaded.
		/// </summary>
		[HideInInspector]
		public CinematicData data = new CinematicData();

		void IInitializable.Initialize()
		{
			this.data = new CinematicData();
		}

		/// <summary>
		/// The first step not done yet, or null once every step has played.
		/// </summary>
		public CinematicStep GetCurrentStep()
		{
			for (int i = 0; i < this.steps.Count; i++)
			{
				if (!this.data.IsDone(i))
				{
					return this.steps[i];
				}
			}

			return null;
		}

		/// <summary>
		/// The current step when it waits for this trigger, otherwise null.
		/// </summary>
		public CinematicStep GetStep(TRIGGERS trigger)
		{
			CinematicStep step = this.GetCurrentStep();
			if (step == null || step.trigger != trigger)
			{
				return null;
			}

			return step;
		}

		/// <summary>
		/// Marks the step played, so the next one becomes current. A step of another cinematic is
		/// ignored.
		/// </summary>
		public void SetDone(CinematicStep step)
		{
			int index = this.steps.IndexOf(step);
			if (index < 0)
			{
				return;
			}

			this.data.SetDone(index);
		}
	}
}
