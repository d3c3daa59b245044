/*
 * Ties a playable node's UI selection to the life of a sub-task for input context T. Running it
 * queues a select step for the node; activation listens for node-button clicks in T's UI
 * interpreter, and deactivation stops listening before queuing the matching unselect step.
 */
using ZenveVik.Inputs;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskUIControl<T> : Task, ITaskSubMultiple where T : InputContext {
		private readonly INodePlayable nodePlayable;

		public TaskUIControl(INodePlayable nodePlayable) : base() {
			this.nodePlayable = nodePlayable;
		}

		public override System.Collections.IEnumerator Execute() {
			AppendStep(new Timelines.StepUICharactersSelect(nodePlayable));
			yield return null;
		}

		void ITaskActive.Activate() {
			InputManager.Get<T, InputInterpreterUI>().OnBtnNodePlayableClicked +=OnBtnNodePlayableClicked;
		}
		void ITaskActive.Deactivate() {
			InputManager.Get<T, InputInterpreterUI>().OnBtnNodePlayableClicked -= OnBtnNodePlayableClicked;

			AppendStep(new Timelines.StepUICharactersUnSelect(nodePlayable));
		}
		TaskConfig.SUBTASK_TYPE ITaskSub.GetSubTaskType() { return TaskConfig.SUBTASK_TYPE.UI; }

		private void OnBtnNodePlayableClicked(INodeControllable nodeControllable) {
			// Each click starts its own blackbox routine for the clicked node.
			StartBlackboxRoutine(SelectNode(nodeControllable));
		}

		private System.Collections.IEnumerator SelectNode(INodeControllable nodeControllable) {
			yield break;
		}
	}
}
