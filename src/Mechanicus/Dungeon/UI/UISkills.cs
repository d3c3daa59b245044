using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Skill bar of the selected unit: its skill buttons, in the order of the bar, filled with the
	/// unit's skills that can be chosen in a turn (passive and hidden ones left out), and its
	/// passive skills beside them. The index of a button is the slot the skill shortcuts use.
	/// </summary>
	public class UISkills : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private CanvasGroup canvasGroup;

		[SerializeField]
		private UISkillsPassiveContainer passiveContainer;

		private readonly List<IBtnEquipment> buttons = new List<IBtnEquipment>();
		private readonly List<ISkill> shiningSkills = new List<ISkill>();

		private INodeControllable nodeControllable;
		private bool isDisabled;
		private Coroutine hiding;

		private List<IBtnEquipment> Buttons
		{
			get
			{
				if (buttons.Count == 0)
				{
					buttons.AddRange(GetComponentsInChildren<IBtnEquipment>(true));
				}
				return buttons;
			}
		}

		public void Initialize()
		{
			buttons.Clear();
			buttons.AddRange(GetComponentsInChildren<IBtnEquipment>(true));
			if (canvasGroup == null)
			{
				canvasGroup = GetComponent<CanvasGroup>();
			}
		}

		/// <summary>
		/// Fills the bar with the unit's skills and shows it.
		/// </summary>
		public void Display(INodeControllable nodeControllable)
		{
			this.nodeControllable = nodeControllable;
			StopHiding();
			gameObject.SetActive(true);
			if (canvasGroup != null)
			{
				canvasGroup.DOKill();
				canvasGroup.alpha = 1f;
			}

			RefreshSkillList();
			if (passiveContainer != null && nodeControllable != null)
			{
				passiveContainer.gameObject.SetActive(true);
				passiveContainer.Populate(nodeControllable);
			}
			RefreshNavigation();
		}

		public void Hide()
		{
			Hide(0f);
		}

		/// <summary>
		/// Hides the bar, fading it out over the duration given.
		/// </summary>
		public void Hide(float fade)
		{
			StopHiding();
			StopShining();
			if (fade <= 0f || canvasGroup == null || !gameObject.activeInHierarchy)
			{
				gameObject.SetActive(false);
				return;
			}

			hiding = StartCoroutine(CrtHide(fade));
		}

		/// <summary>
		/// The button of the slot, or null past the last slot.
		/// </summary>
		public IBtnEquipment GetBtnEquipment(int index)
		{
			List<IBtnEquipment> list = Buttons;
			if (index < 0 || index >= list.Count)
			{
				return null;
			}
			return list[index];
		}

		/// <summary>
		/// The first button of the bar the gamepad can select, or null when none can be.
		/// </summary>
		public GameObject GetFirstAvailableSkill()
		{
			if (!gameObject.activeInHierarchy)
			{
				return null;
			}

			foreach (IBtnEquipment button in Buttons)
			{
				GameObject go = button.GetGameObject();
				if (go == null || !go.activeInHierarchy || !button.HasSkill())
				{
					continue;
				}
				if (ControllerManager.IsSelectableValid(go))
				{
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// Fills the bar again from the unit's skills, which may have changed.
		/// </summary>
		public void RefreshSkillList()
		{
			List<ISkill> skills = GetDisplayedSkills(nodeControllable);
			List<IBtnEquipment> list = Buttons;
			for (int i = 0; i < list.Count; i++)
			{
				IBtnEquipment button = list[i];
				if (i < skills.Count)
				{
					button.Initialize(skills[i].GetEquipment(), skills[i]);
					if (isDisabled)
					{
						button.Disable();
					}
				}
				else
				{
					button.Empty();
				}
			}
		}

		/// <summary>
		/// Updates the state of each button from its skill.
		/// </summary>
		public void RefreshSkills()
		{
			foreach (IBtnEquipment button in Buttons)
			{
				if (button.HasSkill())
				{
					button.Refresh();
				}
			}
		}

		/// <summary>
		/// Links the shown buttons left to right for the gamepad, in the order of the bar.
		/// </summary>
		public void RefreshNavigation()
		{
			List<Selectable> selectables = new List<Selectable>();
			foreach (IBtnEquipment button in Buttons)
			{
				GameObject go = button.GetGameObject();
				if (go == null || !go.activeSelf || !button.HasSkill())
				{
					continue;
				}

				Selectable selectable = go.GetComponent<Selectable>();
				if (selectable != null)
				{
					selectables.Add(selectable);
				}
			}

			for (int i = 0; i < selectables.Count; i++)
			{
				Navigation navigation = selectables[i].navigation;
				navigation.mode = Navigation.Mode.Explicit;
				navigation.selectOnLeft = i > 0 ? selectables[i - 1] : null;
				navigation.selectOnRight = i < selectables.Count - 1 ? selectables[i + 1] : null;
				navigation.selectOnUp = null;
				navigation.selectOnDown = null;
				selectables[i].navigation = navigation;
			}
		}

		public void Enable()
		{
			isDisabled = false;
			foreach (IBtnEquipment button in Buttons)
			{
				if (button.HasSkill())
				{
					button.Enable();
				}
			}
		}

		public void Disable()
		{
			isDisabled = true;
			foreach (IBtnEquipment button in Buttons)
			{
				if (button.HasSkill())
				{
					button.Disable();
				}
			}
		}

		/// <summary>
		/// Highlights the buttons of the skills given until StopShining, to show what the unit can
		/// still do.
		/// </summary>
		public void StartShining(IEnumerable<ISkill> skills)
		{
			StopShining();
			if (skills == null)
			{
				return;
			}

			shiningSkills.AddRange(skills);
			foreach (IBtnEquipment button in Buttons)
			{
				if (button.HasSkill() && shiningSkills.Contains(button.GetSkill()))
				{
					UIStateButton stateButton = GetStateButton(button);
					if (stateButton != null)
					{
						stateButton.ForceHighlight();
					}
				}
			}
		}

		public void StopShining()
		{
			if (shiningSkills.Count == 0)
			{
				return;
			}

			foreach (IBtnEquipment button in Buttons)
			{
				UIStateButton stateButton = GetStateButton(button);
				if (stateButton != null && stateButton.IsHighlightForced)
				{
					stateButton.ReleaseHighlight();
				}
			}
			shiningSkills.Clear();
		}

		/// <summary>
		/// Marks the button of the skill as the one in use; the others are unmarked.
		/// </summary>
		public void Focus(ISkill skill)
		{
			foreach (IBtnEquipment button in Buttons)
			{
				if (!button.HasSkill())
				{
					continue;
				}

				if (button.GetSkill() == skill)
				{
					button.Focus();
				}
				else
				{
					button.Blur();
				}
			}
		}

		public void Blur()
		{
			foreach (IBtnEquipment button in Buttons)
			{
				if (button.HasSkill())
				{
					button.Blur();
				}
			}
		}

		/// <summary>
		/// The skills of the unit the bar shows, in order: enabled, neither passive nor hidden.
		/// </summary>
		public static List<ISkill> GetDisplayedSkills(INodeControllable nodeControllable)
		{
			List<ISkill> skills = new List<ISkill>();
			if (nodeControllable == null || nodeControllable.GetSkills() == null)
			{
				return skills;
			}

			foreach (ISkill skill in nodeControllable.GetSkills().GetEnabledSkills())
			{
				if (skill == null)
				{
					continue;
				}

				SkillBehaviourType type = skill.GetBehaviourType();
				if (type != null && (type.Is(SkillBehaviourType.TYPE.PASSIVE)
					|| type.Is(SkillBehaviourType.TYPE.NOT_DISPLAYED)
					|| type.Is(SkillBehaviourType.TYPE.NOT_DISPLAYED_IN_DUNGEON)))
				{
					continue;
				}

				skills.Add(skill);
			}
			return skills;
		}

		private static UIStateButton GetStateButton(IBtnEquipment button)
		{
			GameObject go = button.GetGameObject();
			return go != null ? go.GetComponent<UIStateButton>() : null;
		}

		private IEnumerator CrtHide(float fade)
		{
			canvasGroup.DOKill();
			yield return canvasGroup.DOFade(0f, fade).WaitForCompletion();
			hiding = null;
			gameObject.SetActive(false);
			canvasGroup.alpha = 1f;
		}

		private void StopHiding()
		{
			if (hiding != null)
			{
				StopCoroutine(hiding);
				hiding = null;
			}
		}
	}
}
