/*
 * Edits the settings for a new game before it starts. A GameNewSaveState.Data object holds the
 * choices; the toggles change it and BtnNewGame hands it to onNewGame. Setup stores the callbacks,
 * prepares the extra-settings panel and calls ResetData. ResetData rebuilds the data from Default,
 * syncs the toggles and the panel to it, and rewires the toggle listeners. Each listener writes
 * one field and then calls Refresh. Refresh recomputes only the derived display: the difficulty
 * description, the DLC container and the achievement markers. The open and close hooks add and
 * remove the GameContextMainMenuNewGame layer.
 */
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Platform;
using I2.Loc;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Game;
using Mechanicus.Saves;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
	public class UIWindowNewGame : UIWindow
	{
		[SerializeField] private Selectable firstSelectable;
		
		[SerializeField] private UIWindowNewGameExtraSettings windowExtraSettings;
		
		[SerializeField] private TMPro.TextMeshProUGUI textDifficultyDesc;
		[SerializeField] private Toggle toggleDifficulty1;
		[SerializeField] private Toggle toggleDifficulty2;
		[SerializeField] private Toggle toggleDifficulty3;
		[SerializeField] private Toggle toggleDifficulty4;
		[SerializeField] private Toggle toggleSkipTutorial;
		[SerializeField] private Toggle toggleIronmanMod;
		[SerializeField] private Toggle togglePermadeath;
		[SerializeField] private Toggle toggleDlcHeretek;
		[SerializeField] private GameObject containerDlcHeretek;
		[SerializeField] private GameObject ironmanAchievementAvailable;
		[SerializeField] private GameObject permadeathAchievementAvailable;
		[SerializeField] private GameObject dlcHeretekAchievementAvailable;
		
		
		private UIWindowManager windowManager;
		private Action<GameNewSaveState.Data> onNewGame;
		private Action onClose;
		/// <summary>
		/// Null until the first ResetData. After that, listeners change this object in place, and
		/// it is the object passed to onNewGame and to the extra-settings panel.
		/// </summary>
		private GameNewSaveState.Data data;

		public void Setup(UIWindowManager windowManager, Action onClose, Action<GameNewSaveState.Data> onNewGame)
		{
			this.windowManager = windowManager;
			this.onClose = onClose;
			this.onNewGame = onNewGame;
			this.windowExtraSettings.Setup();

			this.ResetData();
		}
		
		private void ResetData()
		{
			var dataCopy = GameNewSaveState.Data.Default;
			// Defaults to owning the DLC. When earlier data exists, the earlier choice below
			// replaces it.
			dataCopy.heretekDlc = Platform.Get().HasDlc(DlcConfig.DLC_HERETECK);
			// Carries over the five player choices. Example: after picking HARD with ironman on,
			// BtnReset keeps HARD and ironman, and only fields outside this list return to
			// Default.
			if (this.data != null)
			{
				dataCopy.difficulty = this.data.difficulty;
				dataCopy.skipTutorial = this.data.skipTutorial;
				dataCopy.ironmanMod = this.data.ironmanMod;
				dataCopy.permadeath = this.data.permadeath;
				dataCopy.heretekDlc = this.data.heretekDlc;
			}
			// The new object replaces the old one. The extra-settings panel is then given it, so
			// both edit the same data.
			this.data = dataCopy;

			this.windowExtraSettings.SetData(this.data);
			
			// Clears all four toggles, then the switch turns on the one that matches. A difficulty
			// outside the four cases leaves all of them off.
			this.toggleDifficulty1.isOn = false;
			this.toggleDifficulty2.isOn = false;
			this.toggleDifficulty3.isOn = false;
			this.toggleDifficulty4.isOn = false;
			switch (this.data.difficulty)
			{
				case GameplayConfig.DIFFICULTY.CASUAL: 		this.toggleDifficulty1.isOn = true; break;
				case GameplayConfig.DIFFICULTY.NORMAL: 		this.toggleDifficulty2.isOn = true; break;
				case GameplayConfig.DIFFICULTY.HARD: 		this.toggleDifficulty3.isOn = true; break;
				case GameplayConfig.DIFFICULTY.IMPOSSIBLE: 	this.toggleDifficulty4.isOn = true; break;
			}
			
			this.toggleSkipTutorial.isOn = this.data.skipTutorial;
			this.toggleIronmanMod.isOn = this.data.ironmanMod;
			this.togglePermadeath.isOn = this.data.permadeath;
		
			// Without the DLC, its toggle is forced off and its container hidden, though
			// data.heretekDlc keeps its carried-over value.
			if (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK))
			{
				this.containerDlcHeretek.SetActive(true);
				this.toggleDlcHeretek.isOn = this.data.heretekDlc;
			}
			else
			{
				this.containerDlcHeretek.SetActive(false);
				this.toggleDlcHeretek.isOn = false;
			}
			
			this.ironmanAchievementAvailable.SetActive(false);
			this.permadeathAchievementAvailable.SetActive(false);
			this.dlcHeretekAchievementAvailable.SetActive(false);
			
			// Refresh then sets the achievement markers from the data, replacing the false values
			// just set.
			this.Refresh();
			
			// Each listener is removed before it is added, so repeated ResetData calls do not
			// stack handlers.
			this.toggleDifficulty1.onValueChanged.RemoveAllListeners();
			this.toggleDifficulty1.onValueChanged.AddListener(Difficulty1Change);
			this.toggleDifficulty2.onValueChanged.RemoveAllListeners();
			this.toggleDifficulty2.onValueChanged.AddListener(Difficulty2Change);
			this.toggleDifficulty3.onValueChanged.RemoveAllListeners();
			this.toggleDifficulty3.onValueChanged.AddListener(Difficulty3Change);
			this.toggleDifficulty4.onValueChanged.RemoveAllListeners();
			this.toggleDifficulty4.onValueChanged.AddListener(Difficulty4Change);
			this.toggleSkipTutorial.onValueChanged.RemoveAllListeners();
			this.toggleSkipTutorial.onValueChanged.AddListener(SkipTutorialChange);
			this.toggleIronmanMod.onValueChanged.RemoveAllListeners();
			this.toggleIronmanMod.onValueChanged.AddListener(IronmanChange);
			this.togglePermadeath.onValueChanged.RemoveAllListeners();
			this.togglePermadeath.onValueChanged.AddListener(PermadeathChange);
			this.toggleDlcHeretek.onValueChanged.RemoveAllListeners();
			this.toggleDlcHeretek.onValueChanged.AddListener(DlcHeretekChange);
		}
		
		/// <summary>
		/// Reads data and updates display elements only. It never sets toggles, so calling it from
		/// a listener does not fire further change events.
		/// </summary>
		private void Refresh()
		{
			switch (this.data.difficulty)
			{
				// Example: data.difficulty HARD shows the Difficulty_3 description.
				case GameplayConfig.DIFFICULTY.CASUAL: 		this.textDifficultyDesc.text = ScriptLocalization.DlcHeretek.Game_NewGame_Difficulty_1_Desc.Format(); break;
				case GameplayConfig.DIFFICULTY.NORMAL: 		this.textDifficultyDesc.text = ScriptLocalization.DlcHeretek.Game_NewGame_Difficulty_2_Desc.Format(); break;
				case GameplayConfig.DIFFICULTY.HARD: 		this.textDifficultyDesc.text = ScriptLocalization.DlcHeretek.Game_NewGame_Difficulty_3_Desc.Format(); break;
				case GameplayConfig.DIFFICULTY.IMPOSSIBLE: 	this.textDifficultyDesc.text = ScriptLocalization.DlcHeretek.Game_NewGame_Difficulty_4_Desc.Format(); break;
			}

			if (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK))
			{
				this.containerDlcHeretek.SetActive(true);
			}
			else
			{
				this.containerDlcHeretek.SetActive(false);
			}
			
			this.ironmanAchievementAvailable.SetActive(this.data.ironmanMod);
			this.permadeathAchievementAvailable.SetActive(this.data.permadeath);
			this.dlcHeretekAchievementAvailable.SetActive(this.data.heretekDlc);
		}

		/// <summary>
		/// The value argument is not read. Any change event on this toggle sets CASUAL, and the
		/// same holds for the other three difficulty handlers.
		/// </summary>
		private void Difficulty1Change(bool value)
		{
			this.data.difficulty = GameplayConfig.DIFFICULTY.CASUAL;
			this.Refresh();
		}

		private void Difficulty2Change(bool value)
		{
			this.data.difficulty = GameplayConfig.DIFFICULTY.NORMAL;
			this.Refresh();
		}

		private void Difficulty3Change(bool value)
		{
			this.data.difficulty = GameplayConfig.DIFFICULTY.HARD;
			this.Refresh();
		}

		private void Difficulty4Change(bool value)
		{
			this.data.difficulty = GameplayConfig.DIFFICULTY.IMPOSSIBLE;
			this.Refresh();
		}

		private void SkipTutorialChange(bool value)
		{
			this.data.skipTutorial = value;
			this.Refresh();
		}

		private void IronmanChange(bool value)
		{
			this.data.ironmanMod = value;
			this.Refresh();
		}

		private void PermadeathChange(bool value)
		{
			this.data.permadeath = value;
			this.Refresh();
		}

		private void DlcHeretekChange(bool value)
		{
			this.data.heretekDlc = value;
			this.Refresh();
		}

		protected override void BeforeOpen()
		{
			GameContextSystem.AddLayer(GameContext<GameContextMainMenuNewGame>.Instance, GameContextSystem.INDEX.MAIN);
			// Refreshes on each open so the description and markers match data, which may have
			// changed since Setup.
			this.Refresh();
		}

		protected override void AfterOpen()
		{
			Mechanicus.Dungeon.Data.Libraries.ControllerManager.SetSelectedObject(this.firstSelectable.gameObject);
		}

		protected override IEnumerator BeforeClose()
		{
			GameContextSystem.RemoveLayer(GameContext<GameContextMainMenuNewGame>.Instance);
			yield break;
		}

		protected override void AfterClose()
		{
		}

		public void BtnExtraSettings()
		{
			// The panel shares the data object passed to it in ResetData, so its edits reach
			// onNewGame too.
			this.windowExtraSettings.Show();
		}

		public void BtnNewGame()
		{
			// Passes the live data object, not a snapshot. Nothing happens if no callback was
			// given.
			if (this.onNewGame != null)
				this.onNewGame(this.data);
		}
		
		public void BtnReset()
		{
			// Keeps the five carried-over choices, as described in ResetData.
			this.ResetData();
		}

		public void BtnClose()
		{
			// Only notifies the caller. This window does not close itself through windowManager.
			if (this.onClose != null)
				this.onClose();
		}
	}
}
