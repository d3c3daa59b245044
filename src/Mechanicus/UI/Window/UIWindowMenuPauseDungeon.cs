/*
 * Runs the pause menu inside a dungeon. BeforeOpen picks which buttons are visible from the battle
 * state and the current mission. Unlike the other pause window, it adds no context layer on open,
 * yet BtnBackGame removes GameContextDungeonPauseMenu. The skip, back-to-ship and skip-battle
 * paths leave that layer alone. The static isDisplayed flag is raised after open and cleared after
 * close, so other code can check it without a window reference. Setup must run before any button
 * handler, because the handlers call windowManager and the back callbacks without null checks.
 */
using ZenveVik.GameSystems.Contexts;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Input;
using Mechanicus.Saves;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
	public class UIWindowMenuPauseDungeon : UIWindow
	{
		/// <summary>
		/// Static, so it is shared by every instance of this window rather than tracked per window.
		/// </summary>
		public static bool isDisplayed;
		
		public Selectable firstSelectable;
		
		[SerializeField] private GameObject btnSave;
		[SerializeField] private GameObject btnLoad;
		/// <summary>
		/// Only btnSkipBattle is null-checked below, so it may be left unassigned in a layout. The
		/// tutorial and ship buttons must be set.
		/// </summary>
		[SerializeField] private UIButton btnSkipTutorial;
		[SerializeField] private UIButton btnBackShip;
		[SerializeField] private UIButton btnSkipBattle;

		private UIWindowManager windowManager;
		private Action onClose;
		private Action<bool> onBackMainMenu;
		private Action<bool> onBackDesktop;

		public void Setup(UIWindowManager windowManager, System.Action onClose, System.Action<bool> onBackMainMenu, System.Action<bool> onBackDesktop)
		{
			this.windowManager = windowManager;
			this.onClose = onClose;
			this.onBackMainMenu = onBackMainMenu;
			this.onBackDesktop = onBackDesktop;
		}
		
		protected override void BeforeOpen()
		{
			if (SaveManager.Get().dataArk.Settings.IronmanMod)
			{
				btnSave.SetActive(false);
				btnLoad.SetActive(false);	
			}
			
			// Both mission buttons start hidden on each open, so nothing left over from the
			// previous open carries into this one.
			this.btnSkipTutorial.gameObject.SetActive(false);
			this.btnBackShip.gameObject.SetActive(false);

			// Hide the button first, then show it only while a battle is running. Outside battle
			// it stays hidden.
			if (this.btnSkipBattle != null)
				this.btnSkipBattle.gameObject.SetActive(false);
			if (BattleManager.InBattle() == true && this.btnSkipBattle != null)
				this.btnSkipBattle.gameObject.SetActive(true);
			
			// Example: a tutorial mission shows only Skip Tutorial. A null mission or a normal
			// mission shows Back to Ship, enabled. Exactly one of the two buttons ends up visible,
			// unless the cantEvacuate case below applies.
			if (DungeonManager.mission != null && DungeonManager.mission.isTutorial)
			{
				this.btnSkipTutorial.gameObject.SetActive(true);
			}
			else
			{
				this.btnBackShip.gameObject.SetActive(true);
				this.btnBackShip.Enable();
				
				// A mission that forbids evacuation hides and disables Back to Ship, which leaves
				// neither mission button shown.
				if (DungeonManager.mission != null && DungeonManager.mission.cantEvacuate)
				{
					this.btnBackShip.gameObject.SetActive(false);
					this.btnBackShip.Enable(false);
				}
			}
		}

		protected override void AfterOpen()
		{
			isDisplayed = true;
			
			// The selected object is looked up through the static UIManager window manager rather
			// than through this instance's own field.
			Mechanicus.Dungeon.Data.Libraries.ControllerManager.SetSelectedObject(Mechanicus.Dungeon.UI.UIManager.windowManager.GetWindow<UIWindowMenuPauseDungeon>().firstSelectable.gameObject);
		}

		protected override IEnumerator BeforeClose()
		{
			yield break;
		}
		protected override void AfterClose()
		{
			// Cleared here, after the close has finished, so isDisplayed is true only between
			// AfterOpen and AfterClose.
			isDisplayed = false;
		}
		
		public void BtnBackGame()
		{
			// The layer is removed before the window closes and before onClose runs.
			GameContextSystem.RemoveLayer(GameContext<GameContextDungeonPauseMenu>.Instance);
			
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

		/// <summary>
		/// Cancel reopens this window. Confirm closes it, calls onClose, then dispatches the skip
		/// event, so listeners see the menu already closed.
		/// </summary>
		public void BtnSkipTutorial()
		{
			var windowWarning = this.windowManager.Open<UIWindowWarning>();
			windowWarning.Setup(I2.Loc.ScriptLocalization.Game.WindowWarningSkipTutorialTitle,
				I2.Loc.ScriptLocalization.Game.WindowWarningSkipTutorialMsg,
				() =>
				{
					this.windowManager.Open(this);
				},
				() =>
				{
					this.windowManager.Close();
					if (this.onClose != null)
						this.onClose();
					InputEvents.OnBtnSkipTutorial.Dispatch();
				});
		}

		/// <summary>
		/// Follows the same confirm order as BtnSkipTutorial, but dispatches the mission-cancel
		/// event.
		/// </summary>
		public void BtnBackShip()
		{
			var windowWarning = this.windowManager.Open<UIWindowWarning>();
			windowWarning.Setup(I2.Loc.ScriptLocalization.Game.WindowWarningBackShipTitle,
				I2.Loc.ScriptLocalization.Game.WindowWarningBackShipMsg,
				() =>
				{
					this.windowManager.Open(this);
				},
				() =>
				{
					this.windowManager.Close();
					if (this.onClose != null)
						this.onClose();
					InputEvents.OnBtnMissionCancel.Dispatch();
				});
		}

		/// <summary>
		/// Ironman mode passes true to onBackMainMenu and uses the save-and-quit message. Otherwise
		/// it passes false with the save-lost warning.
		/// </summary>
		public void BtnBackMainMenu()
		{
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
		/// Same branching as BtnBackMainMenu, but it goes to onBackDesktop.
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

		/// <summary>
		/// Runs without a confirmation window. It closes first, then calls onClose, then dispatches
		/// the event.
		/// </summary>
		public void BtnSkipBattle()
		{
			this.windowManager.Close();
			if (this.onClose != null)
				this.onClose();
			InputEvents.OnBtnSkipBattle.Dispatch();
		}
	}
}
