/*
 * Ends a dungeon event for good and, when that reaches the mission's primary objective, runs the
 * success sequence. Execute records the end as an action, queues the steps that close the panel,
 * clears the dungeon's current event and victory actions, then refreshes the objectives and waits
 * for all queued steps before choosing what comes next. MissionSuccess shows the success message
 * and waits for the player to dismiss it through an input event, plays the success dialogs, stops
 * the ambiance and leaves for the ending or the Ark.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using ZenveVik.Inputs;
using ZenveVik.Utils.I2Localization;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Ends the event: it is done for good, its panel closes and the objectives are brought up to
	/// date. When that reaches the primary objective of the mission, the mission is won: its
	/// success message and dialogs play and the squad goes back to the Ark (or to the ending after
	/// the last mission). Otherwise the player gets the hand back.
	/// </summary>
	public class TaskEventActionEnd : Task, ITaskDialogActionTrigger
	{
		private readonly DungeonEventDialogActionEnd action;

		private INodeDungeonEvent nodeDungeonEvent;

		private bool isVictoryAction;

		/// <summary>
		/// Set by the input callback when the player dismisses the success message; the wait in
		/// MissionSuccess checks it until it turns true.
		/// </summary>
		private bool endMessageEnded;

		public TaskEventActionEnd(DungeonEventDialogActionEnd action)
		{
			this.action = action;
		}

		public void SetINodeDungeonEvent(INodeDungeonEvent nodeDungeonEvent)
		{
			this.nodeDungeonEvent = nodeDungeonEvent;
		}

		public void SetIsVictoryAction(bool isVictoryAction)
		{
			this.isVictoryAction = isVictoryAction;
		}

		public override IEnumerator Execute()
		{
			if (nodeDungeonEvent != null)
			{
				AddAction(new ActionINodeDungeonEventEnd(nodeDungeonEvent));
			}

			AppendStep(new StepUIDungeonEventHide());
			AppendStep(new StepUIDungeonEventDialogCleanReward());

			DungeonManager.dungeonEvent = null;
			DungeonManager.dungeonEventActionVictory = null;

			Mission mission = DungeonManager.mission;
			yield return Execute(new TaskDungeonObjectivesRefresh(mission));
			// The objectives are refreshed and their steps played before the primary objective is
			// checked below.
			yield return WaitUntilTimelineEmpty.Default;

			// A Heretek mission goes on to its next event instead of checking the primary
			// objective here.
			if (mission != null && mission.IsMissionDlcHeretek())
			{
				yield return Execute(new TaskDlcHeretekTriggerNextEvent());
				yield break;
			}

			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			// missionEnded is set before the sequence starts, so a later end action in the same
			// mission skips it.
			if (mechanicus != null && !mechanicus.data.missionEnded && TaskDungeonObjectivesRefresh.IsPrimaryObjectiveReached(mission))
			{
				mechanicus.data.missionEnded = true;
				yield return MissionSuccess(mission);
				yield break;
			}

			yield return Execute(new TaskExploRefreshIdle());
		}

		private IEnumerator MissionSuccess(Mission mission)
		{
			// With missionSuccessHide the message and its wait are skipped and the sequence goes
			// straight to hiding the end panel.
			if (!mission.missionSuccessHide)
			{
				AppendStep(new StepInputContext<InputContextExploEvent>());
				// The handler is hooked before the message shows and unhooked after the wait, so
				// the dismiss input only counts while this message is up.
				InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventEndActionTriggered += OnDialogEventEndActionTriggered;
				AppendStep(new StepUIDungeonEventEndShow());
				AppendStep(new StepUIDungeonEventEndDialogShow(mission, I2LocalizationManager.TranslateAndFormat(mission.missionSuccess), true));
				yield return new WaitUntil(() => endMessageEnded);
				InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventEndActionTriggered -= OnDialogEventEndActionTriggered;
			}

			AppendStep(new StepUIDungeonEventEndHide());
			AppendStep(new StepInputContext<InputContextNone>());
			AppendStep(new StepGameContextReset());

			// The success dialogs play only when the mission lists at least one, and the task
			// waits for them to be read.
			if (mission.successDialog != null && mission.successDialog.Count > 0)
			{
				AppendStep(new StepUIStoryMainShow(mission.successDialog));
				yield return WaitUntilTimelineEmpty.Default;
			}

			SoundLibrary soundLibrary = AssetLibrary.Get<SoundLibrary>();
			if (soundLibrary != null)
			{
				soundLibrary.StopAmbiance(4f);
			}

			StoryLibrary storyLibrary = AssetLibrary.Get<StoryLibrary>();
			// Winning the mission the story library marks as the last one starts the ending as a
			// new clean task, and the return to the Ark below is not run.
			if (storyLibrary != null && mission == storyLibrary.lordSzaregonMission)
			{
				BlackboxManager.StartCleanTask(new TaskExploEndingVictory());
				yield break;
			}

			yield return Execute(new TaskExploGoToArkMechanicus(MissionData.MISSION_STATE.SUCCESS, true));
		}

		private void OnDialogEventEndActionTriggered()
		{
			endMessageEnded = true;
		}

		protected override string AddToStringInfo()
		{
			return "action: " + action + " victory: " + isVictoryAction;
		}
	}
}
