/*
 * Runs the pause menu outside the dungeon. Setup stores the window manager and three callbacks,
 * and every button handler uses them. The onBackMainMenu and onBackDesktop callbacks are called
 * with no null check, so Setup must run before those buttons are used. BeforeOpen pushes the
 * GameContextArkPauseMenu layer, and BeforeClose pops it again. Buttons either open other windows
 * through the shared manager or hand control back through the callbacks.
 */
using ZenveVik.GameSystems.Contexts;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Saves;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
	public class UIWindowMenuPause : UIWindow
	{
		public Selectable firstSelectable;

		[SerializeField] private GameObject btnSave;
		[SerializeField] private GameObject btnLoad;

		private UIWindowManager windowManager;
		private System.Action onClose;
		private System.Action<bool> onBackMainMenu;
		private System.Action<bool> onBackDesktop;
		
		/// <summary>
		/// Set only by BtnBackGame and cleared on every open. BeforeClose reads it to decide
		/// whether the temporary context layer is also removed, so any other way of closing leaves
		/// that layer alone.
		/// </summary>
		private bool isBackToGame;

		public void Setup(UIWindowManager windowManager, System.Action onClose, System.Action<bool> onBackMainMenu, System.Action<bool> onBackDesktop)
		{
			this.windowManager = windowManager;
			this.onClose = onClose;
			this.onBackMainMenu = onBackMainMenu;
			this.onBackDesktop = onBackDesktop;
		}
		
		protected override void BeforeOpen()
		{
			this.isBackToGame = false;
			
			GameContextSystem.AddLayer(GameContext<GameContextArkPauseMenu>.Instance, GameContextSystem.INDEX.MAIN);

			// Save and load are only ever hidden here. Nothing in this class reactivates them.
			if (SaveManager.Get().dataArk.Settings.IronmanMod)
			{
				btnSave.SetActive(false);
				btnLoad.SetActive(false);	
			}
		}

		protected override void AfterOpen()
		{
			Mechanicus.Dungeon.Data.Libraries.ControllerManager.SetSelectedObject(this.firstSelectable.gameObject);
		}

		protected override IEnumerator BeforeClose()
		{
			GameContextSystem.RemoveLayer(GameContext<GameContextArkPauseMenu>.Instance);
			
			// Runs after the pause layer is removed, and only when the player chose to resume.
			if (this.isBackToGame)
				GameContextSystem.RemoveTemporaryLayer();
			yield break;
		}

		protected override void AfterClose()
		{
		}

		public void BtnBackGame()
		{
			// Set before Close so the close hooks can see that this close is a resume.
			this.isBackToGame = true;
			
			this.windowManager.Close();
			if (this.onClose != null)
				this.onClose();
		}

		public void BtnSaveGame()
		{
			this.windowManager.Open<UIWindowSaveGame>();
		}
		
		public void BtnLoadGame()
		{
			this.windowManager.Open<UIWindowLoadGame>();
		}
		
		public void BtnSettings()
		{
			this.windowManager.Open<UIWindowSettings>();
		}

		public void BtnDifficultySettings()
		{
			this.windowManager.Open<UIWindowDifficultySettings>();
		}

		public void BtnBackMainMenu()
		{
			// Both branches open the same warning; only the message differs. Cancel reopens this
			// window. Confirm passes true in ironman mode and false otherwise, so the caller can
			// tell which case the player confirmed.
			if (SaveManager.Get().dataArk.Settings.IronmanMod)
			{
				var windowWarning = this.windowManager.Open<UIWindowWarning>();
				windowWarning.Setup(I2.Loc.ScriptLocalization.Game.WindowWarningBackMainMenuTitle,
					I2.Loc.ScriptLocalization.DlcHeretek.Game_WindowWarningSaveAndQuit,
					() =>
					{
						this.windowManager.Open(this);
					},
					() =>
					{
						this.onBackMainMenu(true);
					});
			}
			
			else
			{
				var windowWarning = this.windowManager.Open<UIWindowWarning>();
				windowWarning.Setup(I2.Loc.ScriptLocalization.Game.WindowWarningBackMainMenuTitle,
					I2.Loc.ScriptLocalization.Game.WindowWarningSaveLostMsg,
					() =>
					{
						this.windowManager.Open(this);
					},
					() =>
					{
						this.onBackMainMenu(false);
					});
			}
		}

		/// <summary>
		/// Same flow as BtnBackMainMenu, but it leads to onBackDesktop.
		/// </summary>
		public void BtnBackDesktop()
		{
			if (SaveManager.Get().dataArk.Settings.IronmanMod)
			{
				var windowWarning = this.windowManager.Open<UIWindowWarning>();
				windowWarning.Setup(I2.Loc.ScriptLocalization.Game.WindowWarningBackDesktopTitle,
					I2.Loc.ScriptLocalization.DlcHeretek.Game_WindowWarningSaveAndQuit,
					() =>
					{
						this.windowManager.Open(this);
					},
					() =>
					{
						this.onBackDesktop(true);
					});
			}
			
			else
			{
				var windowWarning = this.windowManager.Open<UIWindowWarning>();
				windowWarning.Setup(I2.Loc.ScriptLocalization.Game.WindowWarningBackDesktopTitle,
					I2.Loc.ScriptLocalization.Game.WindowWarningSaveLostMsg,
					() =>
					{
						this.windowManager.Open(this);
					},
					() =>
					{
						this.onBackDesktop(false);
					});
			}
		}
	}
}
