/*
 * Lists existing saves, newest first, so the player can overwrite one, and offers a path to create
 * a new save. Setup injects the window manager and the callbacks that do the actual saving.
 * BeforeOpen sets the static isDisplayed flag, pushes an input context and rebuilds the list, and
 * AfterOpen focuses the newest item. NewSave runs onNewSave inside a progress window, then opens a
 * completion or failure info window, and dismissing either one reopens this window. A typed name
 * is captured from the input field into newSaveName and applied just before saving.
 */
using System;
using System.Collections;
using System.Linq;
using I2.Loc;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using ZenveVik.GameSystems.Contexts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Contexts;
using ZenveVik.TimeManager;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.UI.Window
{
	public class UIWindowSaveGame : UIWindow
	{
		private UIWindowManager windowManager;
		
		/// <summary>
		/// Set by Refresh to the item of the newest save and null at first; AfterOpen checks it
		/// because an empty save list creates no item.
		/// </summary>
		private GameObject firstSelectable;
		
		[SerializeField]
		private UIWindowSaveGameItem prefabSaveStateItem;

		[SerializeField]
		private UIWindowSaveGameItemEmpty prefabSaveStateItemEmpty;

		[SerializeField]
		private GameObject bgNew;

		[SerializeField]
		private Transform containerItems;

		public TMP_InputField saveStateNameInputField;

		private Action onClose;

		private Func<SaveState, SaveResult> onReplaceSave;

		private Func<SaveResult> onNewSave;

		public UIPanel newSavePanel;

		[SerializeField]
		private Scrollbar scrollbar;

		private string newSaveName;

		/// <summary>
		/// Static, so other code can ask whether a save window is open; true from BeforeOpen until
		/// AfterClose.
		/// </summary>
		public static bool isDisplayed;


        public void Setup(UIWindowManager windowManager, Action onClose, Func<SaveState, SaveResult> onReplaceSave, Func<SaveResult> onNewSave)
		{
			this.windowManager = windowManager;
			this.onClose = onClose;
			this.onReplaceSave = onReplaceSave;
			this.onNewSave = onNewSave;
		}

		protected override void BeforeOpen()
		{
			isDisplayed = true;
			GameContextSystem.AddLayer(GameContext<GameContextSaveGame>.Instance, GameContextSystem.INDEX.MAIN);
			Refresh();
		}

		protected override void AfterOpen()
		{
			if (firstSelectable != null)
			{
				ControllerManager.SetSelectedObject(firstSelectable.gameObject, 1);
			}
		}

		protected override IEnumerator BeforeClose()
		{
			ControllerManager.ControllerHelper.ClearHelper();
			GameContextSystem.RemoveLayer(GameContext<GameContextSaveGame>.Instance, true);
			yield break;
		}

		protected override void AfterClose()
		{
			isDisplayed = false;
		}

		public void Refresh()
		{
			// Clears the old items before rebuilding; Unity's Destroy completes at frame end, so
			// new items are added alongside them until then.
			foreach (Transform child in containerItems)
			{
				Destroy(child.gameObject);
			}

			// Clearing the name here also resets it after every save, since successful saves call
			// Refresh.
			newSaveName = string.Empty;
			saveStateNameInputField.onEndEdit.RemoveAllListeners();
			// Both end-of-edit and submit capture the name, and the listeners are replaced on each
			// Refresh so they never stack.
			saveStateNameInputField.onEndEdit.AddListener(SaveStateNameChanged);
			saveStateNameInputField.onSubmit.RemoveAllListeners();
			saveStateNameInputField.onSubmit.AddListener(SaveStateNameChanged);

			bool first = true;
			// Sorted by dateUpdated descending, so the first item created, which takes focus, is
			// the most recently updated save.
			foreach (SaveState save in SaveManager.GetAllSaveStates().OrderByDescending(e => e.data.dateUpdated))
			{
				UIWindowSaveGameItem b = Instantiate(prefabSaveStateItem, containerItems);
				b.Initialize(windowManager, this, save, ReplaceSave);
				b.GetComponent<UiButtonGamepadScrollbar>().scrollbar = scrollbar;
				if (first)
				{
					firstSelectable = b.gameObject;
				}

				first = false;
			}
		}

		private void SaveStateNameChanged(string newName)
		{
			newSaveName = newName;
		}

		public void BtnClose()
		{
			if (onClose != null)
				onClose();
		}

		public void OpenNewSavePopup()
		{
			// On a gamepad the naming popup is skipped, so the save uses newSaveName as the last
			// Refresh left it.
			if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
			{
				NewSave();
				return;
			}

			newSavePanel.Open();
			// The default name is only a prefill; it reaches newSaveName only when the field
			// raises end-edit or submit.
			saveStateNameInputField.text = SaveManager.Get().GetDefaultName();
			saveStateNameInputField.Select();
		}

		public void NewSave()
		{
			UIWindowSaveInProgress window = windowManager.Open<UIWindowSaveInProgress>();
			window.Setup(ScriptLocalization.Game.WindowPauseSave,
				ScriptLocalization.Game.WindowInfoSaveInProgress,
				delegate
				{
					float time = Time.realtimeSinceStartup;
					// Success is assumed when no onNewSave callback is set.
					SaveResult result = new SaveResult(SaveResult.STATE.SUCCESS, null);

					SaveManager.Get().data.saveStateName = newSaveName;

					if (onNewSave != null)
					{
						result = onNewSave();
					}

					if (result.state == SaveResult.STATE.FAIL)
					{
						OpenFail(result);
						return;
					}

					Refresh();

					// Keeps the progress window up for about 3 seconds: if the save took 0.5 s,
					// completion opens after another 2.5 s; 2 s or more opens it at once.
					time = Time.realtimeSinceStartup - time;
					if (time > 0f && time < 2f)
					{
						TimeManager.Delay(3f - time, OpenComplete);
					}
					else
					{
						OpenComplete();
					}
				});
		}

		private void OpenComplete()
		{
			UIWindowInfo window = windowManager.Open<UIWindowInfo>();
			window.Setup(ScriptLocalization.Game.WindowPauseSave,
				ScriptLocalization.Game.WindowInfoSaveCompleted,
				delegate
				{
					// Dismissing the info window brings this save window back.
					windowManager.Open<UIWindowSaveGame>();
				});
		}

		private void OpenFail(SaveResult result)
		{
			UIWindowInfo window = windowManager.Open<UIWindowInfo>();
			window.Setup(ScriptLocalization.Game.WindowPauseSave,
				I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_WindowInfoSaveFailed, result.error),
				delegate
				{
					windowManager.Open<UIWindowSaveGame>();
				});
		}

		/// <summary>
		/// Passed to each item as its replace action. The overwritten save keeps its own name
		/// because the manager's name is set from it before the callback runs; a failed result is
		/// returned without rebuilding the list.
		/// </summary>
		private SaveResult ReplaceSave(SaveState saveState)
		{
			SaveManager.Get().data.saveStateName = saveState.data.saveStateName;
			SaveResult result = new SaveResult(SaveResult.STATE.SUCCESS, null);

			if (onReplaceSave != null)
			{
				result = onReplaceSave(saveState);
			}

			if (result.state == SaveResult.STATE.FAIL)
			{
				return result;
			}

			Refresh();

			return result;
		}
	}
}
