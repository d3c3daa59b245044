/*
 * Runs the targeting phase of the skill before it fires. Initialize searches the collectable
 * targets around the hacker, caches them by node, highlights them and their radius grid, and
 * preselects the one nearest the camera. Activate pushes the skill's game context and hooks
 * controller-type, gamepad shoulder, hover and selection events; Deactivate unhooks them and hides
 * the UI. Mouse hover and gamepad cycling show a preview of the cognition gained. Selecting a
 * valid target that passes the gauge and point checks runs the execute task and then the end task,
 * and every visual change is queued through AppendStep.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.Inputs;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks  {
	public class TaskSkillStudyOfPainPrepare : TaskINodeSkillableSkillPrepare, ITaskInitializable {
		/// <summary>
		/// Filled only in Initialize from the search results. GetTargetInfo returns null for any
		/// node outside it, so hover, selection and preview ignore nodes that are out of range.
		/// </summary>
		private readonly Dictionary<INodeTacticalPointCollectable, TargetTacticalPointCollectableInfo> cachedTargetInfos = new Dictionary<INodeTacticalPointCollectable, TargetTacticalPointCollectableInfo>();
		/// <summary>
		/// Last node hovered by the mouse, kept so its hover highlight and text can be removed when
		/// the pointer moves or the UI hides.
		/// </summary>
		private INodeTacticalPointCollectable lastNodeCollectable;
		/// <summary>
		/// Target cycled with the gamepad shoulder buttons; it starts as the target nearest the
		/// camera.
		/// </summary>
		private INodeTacticalPointCollectable selectedTarget;
		private TargetTacticalPointCollectableSearch search;
		private TargetTacticalPointCollectableInfo targetCollectableInfo;
		/// <summary>
		/// Upper bound of the first value range only, used to cap the preview. The execute task
		/// rolls the actual amount across all values.
		/// </summary>
		private int skillCognitionPointCollect;

		public TaskSkillStudyOfPainPrepare() { }
		public TaskSkillStudyOfPainPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) { }

		public override IEnumerator Execute() {
			yield return base.Execute();
		}

		IEnumerator ITaskInitializable.Initialize() {
			SkillBehaviourTarget bhvTarget = skill.Get<SkillBehaviourTarget>();
			skillCognitionPointCollect = ((ITargetResearcher)bhvTarget.GetDefaultInfo()).GetValues().First().GetValue().Max;

			// Clears highlights left by a previous search before it is replaced; on the first run
			// search is null and nothing happens.
			HideUI();

			cachedTargetInfos.Clear();
			selectedTarget = null;

			// For a non-hacker no search is made, nothing is shown and selectedTarget stays null.
			INodeHacker hacker = item as INodeHacker;
			if (hacker != null) {
				search = new TargetTacticalPointCollectableSearch(hacker, skill.Get<SkillBehaviourTarget>().GetDefaultInfo());
				search.SearchTarget(true);

				foreach (TargetTacticalPointCollectableInfo info in search.GetTargets()) {
					cachedTargetInfos.Add(info.GetTarget(), info);
				}

				ShowUI();

				//Select the closest target
				if (true) {
					// Picks the target at the smallest straight-line distance from the camera
					// container. The strict comparison keeps the earlier target on a tie.
					TargetTacticalPointCollectableInfo closestInfo = null;
					float min = float.MaxValue;
					foreach (TargetTacticalPointCollectableInfo info in search.GetTargets()) {
						float distance = Vector3.Distance(info.GetTarget().GetCenterPosition(), BattleManager.engine3D.containerCamera.transform.position);
						if (distance < min) {
							min = distance;
							closestInfo = info;
						}
					}
					if (closestInfo != null) {
						selectedTarget = closestInfo.GetTarget();
					}
				}
			}
			yield break;
		}

		public override void Activate() {
			base.Activate();

			// Deactivate resets the same SUB1 index to GameContextNone.
			AppendStep(new StepGameContext(GameContext<GameContextBattleSkillStudyOfPain>.Instance, ZenveVik.GameSystems.Contexts.GameContextSystem.INDEX.SUB1));

			ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
			// Applying the current controller type at once lets a gamepad user see the preselected
			// target centred, or the no-target message, without waiting for a change event.
			OnControllerTypeChange(ControllerManager.GetControllerType());

			InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;

			InputManager.Get<InputContextControlSkill, InputInterpreterINodeTacticalPointCollectable>().OnHovered += OnHovered;
			InputManager.Get<InputContextControlSkill, InputInterpreterINodeTacticalPointCollectable>().OnSelected += OnSelected;
			BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
		}
		public override void Deactivate() {
			base.Deactivate();

			AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, ZenveVik.GameSystems.Contexts.GameContextSystem.INDEX.SUB1));

			ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;

			InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;

			InputManager.Get<InputContextControlSkill, InputInterpreterINodeTacticalPointCollectable>().OnHovered -= OnHovered;
			InputManager.Get<InputContextControlSkill, InputInterpreterINodeTacticalPointCollectable>().OnSelected -= OnSelected;

			HideUI();
		}

		private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type) {
			// Leaving gamepad mode removes the gamepad selection's highlight and the error
			// message. Entering it centres the camera on the selection, or reports that no target
			// is available.
			if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD) {
				if (selectedTarget != null) {
					AppendStep(new StepHUDINodeUnHover(selectedTarget));
					AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
				}

				AppendStep(new StepUIErrorMessageHide());
			} else {
				if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD) {
					ShowTarget(selectedTarget, true);

					if (selectedTarget == null) {
						AppendStep(new StepUIErrorMessageShow(I2.Loc.ScriptLocalization.UI.ErrorNoAvailableTarget, -1));
					}
				}
			}
		}

		private void OnDown(ControllerManager.CONTROLLER_MAPPING mapping) {
			// With no selection, the shoulder buttons do nothing.
			if (selectedTarget == null) {
				return;
			}
			switch (mapping) {
				case ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1:
					PrevTarget();
					break;
				case ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1:
					NextTarget();
					break;
			}
		}

		private void PrevTarget() {
			// With zero or one target there is nothing to cycle to.
			if (search.GetTargets().Count <= 1) {
				return;
			}

			// Steps back from the selection's index and wraps. With 3 targets and index 0
			// selected, id becomes -1 and wraps to 2. If the selection is not found, id stays 0.
			int id = 0;
			for (int i=0; i < search.GetTargets().Count; i++) {
				TargetTacticalPointCollectableInfo info = search.GetTargets()[i];
				if (info.GetTarget() == selectedTarget) {
					id = i-1;
					break;
				}
			}

			if (id < 0) {
				id = search.GetTargets().Count - 1;
			}

			if (selectedTarget != null) {
				AppendStep(new StepHUDINodeUnHover(selectedTarget));
				AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
			}

			selectedTarget = search.GetTargets()[id].GetTarget();
			ShowTarget(search.GetTargets()[id].GetTarget(), true);
		}

		private void NextTarget() {
			if (search.GetTargets().Count <= 1) {
				return;
			}

			// Steps forward and wraps. With 3 targets and index 2 selected, id becomes 3 and wraps
			// to 0.
			int id = 0;
			for (int i = 0; i < search.GetTargets().Count; i++) {
				TargetTacticalPointCollectableInfo info = search.GetTargets()[i];
				if (info.GetTarget() == selectedTarget) {
					id = i + 1;
					break;
				}
			}

			if (id >= search.GetTargets().Count) {
				id = 0;
			}

			if (selectedTarget != null) {
				AppendStep(new StepHUDINodeUnHover(selectedTarget));
				AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
			}

			selectedTarget = search.GetTargets()[id].GetTarget();
			ShowTarget(search.GetTargets()[id].GetTarget(), true);
		}

		private void HideMainTargets() {
			foreach (TargetTacticalPointCollectableInfo info in search.GetTargets()) {
				AppendStep(new StepHUDINodeUnSelect(info.GetTarget()));
				AppendStep(new StepHUDINodeUnSelectServoskull(info.GetTarget()));
			}
		}

		/// <summary>
		/// Mouse or gamepad selection of a target; on success it launches the execute-and-end
		/// routine.
		/// </summary>
		private void OnSelected(INodeTacticalPointCollectable nodeCollectable) {
			if (nodeCollectable != null) {
				AppendStep(new StepHUDINodeUnHover(nodeCollectable));
			}

			// A node missing from the cache stops here, but targetCollectableInfo is still
			// overwritten with null.
			targetCollectableInfo = GetTargetInfo(nodeCollectable);
			if (targetCollectableInfo == null) {
				return;
			}

			// A full cognition gauge refuses the skill and shows the reason as a text line above
			// the acting unit.
			if (SearchNodePlayerConstraints.IsCognitionGaugeFull()) {
				AppendStep(new StepHUDINodeTextInfoShow(item, 1.3f)
					.SetLine3(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Effects.HUD_Error_Cognition_Full), ColorConstant.cognitionUIColor));
				return;
			}

			// A target with nothing left to collect is refused the same way.
			int nbTacticalPoint = SearchINodeTacticalPointCollectableConstraints.GetTacticalPointCollectable(item as INodeHacker, targetCollectableInfo.GetTarget());
			if (nbTacticalPoint == 0) {
				AppendStep(new StepHUDINodeTextInfoShow(item, 1.3f)
					.SetLine3(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Effects.HUD_Error_Cognition_Nothing_To_Collect), ColorConstant.cognitionUIColor));
				return;
			}

			Camera.main.gameObject.SafePlayOneShotAttached("event:/UI/M_UI_EnemySelection");

			StartBlackboxRoutine(Do());
		}

		private void ShowUI() {
			foreach (TargetTacticalPointCollectableInfo info in search.GetTargets()) {
				AppendStep(new StepHUDINodeSelect(info.GetTarget()));
				AppendStep(new StepHUDINodeSelectServoskull(info.GetTarget()));
			}

			//Radius
			if (true) {
				Vector3 scale = Vector3.one * skill.Get<SkillBehaviourTarget>().GetDefaultInfo().GetAreaRange().GetRange().Max * 2;
				scale.y = 1;
				// Colours every grid node returned by the search to mark the skill's reach; HideUI
				// hides the same node set.
				AppendStep(new StepHUDGridRadiusNodeShow(search.GetNodes(), node => {
					node.SetColor(ColorConstant.cognitionWorldColor);
				}));
			}
		}

		private void HideUI() {
			// Before any search exists there are no highlights to remove.
			if (search == null) {
				return;
			}

			HideMainTargets();

			AppendStep(new StepUIMouseInfoHide());

			if (lastNodeCollectable != null) {
				AppendStep(new StepHUDINodeUnHover(lastNodeCollectable));
				AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeCollectable));
			}
			if (selectedTarget != null) {
				AppendStep(new StepHUDINodeUnHover(selectedTarget));
				AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
			}

			if (search != null) {
				AppendStep(new StepHUDGridRadiusNodeHide(search.GetNodes()));
			}
		}

		private void OnHovered(INodeTacticalPointCollectable nodeCollectable) {
			// Always clears the previous hover first. A null hover only clears and leaves
			// lastNodeCollectable pointing at the old node.
			if (lastNodeCollectable != null) {
				AppendStep(new StepHUDINodeUnHover(lastNodeCollectable));
				AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeCollectable));
			}

			if (nodeCollectable == null) {
				return;
			}

			lastNodeCollectable = nodeCollectable;
			ShowTarget(lastNodeCollectable);
		}

		private void ShowTarget(INodeTacticalPointCollectable nodeCollectable, bool center = false) {
			if (nodeCollectable == null) {
				return;
			}

			if (center) {
				// Only gamepad cycling passes center as true; mouse hover leaves the camera where
				// it is.
				AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeCollectable.GetCenterPosition(), 0, 20, InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());
			}

			if (GetTargetInfo(nodeCollectable) != null) {
				AppendStep(new StepHUDINodeHover(nodeCollectable));

				// The preview is the smallest of the target's points, the empty cognition and the
				// skill maximum, floored at 0. A target with 5 points, 3 empty cognition and a
				// maximum of 4 shows 3.
				int cognitionCollected = SearchNodePlayerConstraints.GetEmptyCognition();
				if (skillCognitionPointCollect < cognitionCollected) {
					cognitionCollected = skillCognitionPointCollect;
				}

				int nbTacticalPoint = Mathf.Clamp(nodeCollectable.GetTacticalPoint(), 0, cognitionCollected);

				AppendStep(new StepHUDINodeTextInfoShow(nodeCollectable)
					.SetLine1(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Effects.HUD_Gain_Cognition, nbTacticalPoint), ColorConstant.cognitionUIColor));
			}
		}

		/// <summary>
		/// The end task starts only after the execute task's coroutine has finished.
		/// </summary>
		private IEnumerator Do() {
			yield return Execute(new TaskSkillStudyOfPainExecute(item, skill, targetCollectableInfo));
			yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
		}

		private TargetTacticalPointCollectableInfo GetTargetInfo(INodeTacticalPointCollectable nodeCollectable) {
			TargetTacticalPointCollectableInfo ret;
			// TryGetValue leaves ret null when the node is not cached.
			cachedTargetInfos.TryGetValue(nodeCollectable, out ret);
			return ret;
		}
	}
}
