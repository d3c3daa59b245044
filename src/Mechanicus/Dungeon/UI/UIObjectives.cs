/*
 * Each Show method copies the given objectives, dropping nulls, into a list kept in step with a
 * list of line instances. Build destroys the old lines and makes one line per objective, so line i
 * always shows objective i. The Refresh methods walk both lists together and set each line's mark
 * through ToMissionState. The mission and battle sides are kept apart, so clearing the battle side
 * leaves the mission lines as they are, while Hide only deactivates and keeps every line.
 */
using System.Collections.Generic;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Missions;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Objectives panel of the dungeon: the objectives of the mission, shown for the whole
	/// expedition, and those of the current battle, shown during the fight. Each objective is a line
	/// with its title and, once settled, its success or failure mark; Refresh reads the states
	/// again.
	/// </summary>
	public class UIObjectives : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private UIObjective prefabObjective;

		[SerializeField]
		private GameObject missionGroup;

		[SerializeField]
		private Transform missionContainer;

		[SerializeField]
		private GameObject battleGroup;

		[SerializeField]
		private Transform battleContainer;

		/// <summary>
		/// Objectives in the same order as their lines; only the Show methods fill them.
		/// </summary>
		private readonly List<ObjectiveDungeon> missionObjectives = new List<ObjectiveDungeon>();
		private readonly List<ObjectiveBattle> battleObjectives = new List<ObjectiveBattle>();
		private readonly List<UIObjective> missionLines = new List<UIObjective>();
		private readonly List<UIObjective> battleLines = new List<UIObjective>();

		public void Initialize()
		{
			// Destroys any lines left from an earlier use of the panel.
			Clear(missionLines);
			Clear(battleLines);
			missionObjectives.Clear();
			battleObjectives.Clear();
		}

		public void Hide()
		{
			SetActive(missionGroup, false);
			SetActive(battleGroup, false);
			gameObject.SetActive(false);
		}

		public void ShowMissionObjectives(IEnumerable<ObjectiveDungeon> objectives)
		{
			// Each call replaces the previous objectives rather than adding to them.
			missionObjectives.Clear();
			if (objectives != null)
			{
				foreach (ObjectiveDungeon objective in objectives)
				{
					if (objective != null)
					{
						missionObjectives.Add(objective);
					}
				}
			}

			Build(missionLines, missionObjectives, missionContainer);
			gameObject.SetActive(true);
			// The panel is activated even with no objectives; only the mission group stays hidden
			// then.
			SetActive(missionGroup, missionObjectives.Count > 0);
			RefreshMissionObjectives();
		}

		public void RefreshMissionObjectives()
		{
			// The loop stops at the shorter list; with no prefab set, Build makes no lines and
			// nothing is refreshed.
			for (int i = 0; i < missionLines.Count && i < missionObjectives.Count; i++)
			{
				missionLines[i].Refresh(ToMissionState(missionObjectives[i].GetState()));
			}
		}

		public void ShowBattleObjectives(IEnumerable<ObjectiveBattle> objectives)
		{
			battleObjectives.Clear();
			if (objectives != null)
			{
				foreach (ObjectiveBattle objective in objectives)
				{
					if (objective != null)
					{
						battleObjectives.Add(objective);
					}
				}
			}

			Build(battleLines, battleObjectives, battleContainer);
			gameObject.SetActive(true);
			SetActive(battleGroup, battleObjectives.Count > 0);
			RefreshBattleObjectives();
		}

		public void RefreshBattleObjectives()
		{
			for (int i = 0; i < battleLines.Count && i < battleObjectives.Count; i++)
			{
				battleLines[i].Refresh(ToMissionState(battleObjectives[i].GetState()));
			}
		}

		public void HideBattleObjectives()
		{
			// Unlike Hide, this destroys the battle lines and forgets their objectives, so
			// RefreshBattleObjectives updates nothing until the next ShowBattleObjectives.
			Clear(battleLines);
			battleObjectives.Clear();
			SetActive(battleGroup, false);
		}

		/// <summary>
		/// The mark shown for the state of an objective: none while it is in progress.
		/// </summary>
		public static MissionData.MISSION_STATE ToMissionState(Objective.STATE state)
		{
			switch (state)
			{
				case Objective.STATE.SUCCESS:
					return MissionData.MISSION_STATE.SUCCESS;
				case Objective.STATE.FAILED:
					return MissionData.MISSION_STATE.FAILED;
				// Any state other than success or failure falls here.
				default:
					return MissionData.MISSION_STATE.PENDING;
			}
		}

		private void Build<T>(List<UIObjective> lines, List<T> objectives, Transform container) where T : Objective
		{
			Clear(lines);
			if (prefabObjective == null)
			{
				return;
			}

			// Lines go under the panel itself when no container is set.
			Transform parent = container != null ? container : transform;
			foreach (T objective in objectives)
			{
				UIObjective line = Instantiate(prefabObjective, parent);
				// Activated in case the prefab is saved inactive.
				line.gameObject.SetActive(true);
				line.Initialize(objective);
				lines.Add(line);
			}
		}

		private static void Clear(List<UIObjective> lines)
		{
			foreach (UIObjective line in lines)
			{
				// A line already destroyed elsewhere compares equal to null in Unity and is
				// skipped.
				if (line != null)
				{
					Destroy(line.gameObject);
				}
			}
			lines.Clear();
		}

		private static void SetActive(GameObject go, bool active)
		{
			if (go != null)
			{
				go.SetActive(active);
			}
		}
	}
}
