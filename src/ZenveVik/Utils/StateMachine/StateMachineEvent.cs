using System;
using UnityEngine;

namespace ZenveVik.Utils.StateMachine
{
	/// <summary>
	/// Placed on the states of an animator whose end the game waits for: it reports, for any
	/// animator, when such a state starts and when it is left. The events are global, so listeners
	/// check the animator they are given.
	/// </summary>
	public class StateMachineEvent : StateMachineBehaviour
	{
		public static event Action<Animator> OnStart;
		public static event Action<Animator> OnEnd;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			RaiseStart(animator);
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			RaiseEnd(animator);
		}

		public static void RaiseStart(Animator animator)
		{
			OnStart?.Invoke(animator);
		}

		/// <summary>
		/// Reports the end of the animator's state, as leaving the state does.
		/// </summary>
		public static void RaiseEnd(Animator animator)
		{
			OnEnd?.Invoke(animator);
		}
	}
}
