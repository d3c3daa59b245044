/*
 * Sets up the dungeon scene's UI on Awake and publishes it through static fields, so other code
 * reaches the HUD containers, window manager, canvas and camera shake without a reference. Awake
 * collects each IUIElement under this object and initializes and hides it. It then wires the pause
 * menu and its save, load, settings and difficulty windows, most of whose back callbacks reopen
 * the pause menu. Loading a save runs as a coroutine behind the loading screen, which picks the
 * next scene from the saved state. Being static, the fields point at whichever instance woke last.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.Engine3D;
using ZenveVik.Inputs;
using ZenveVik.TimeManager;
using DG.Tweening;
using Mechanicus.ArkMechanicus;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Game;
using Mechanicus.Saves;
using Mechanicus.UI;
using Mechanicus.UI.Window;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using I2LocalizationManager = ZenveVik.Utils.I2Localization.I2LocalizationManager;

namespace Mechanicus.Dungeon.UI {
	public class UIManager : MonoBehaviour {
		public static CameraShake    cameraShake;
		/// <summary>
		/// Filled in Awake; GetUI searches it in the order GetComponentsInChildren returned.
		/// </summary>
		private static IUIElement[]  uis;

		public static  UIHudContainer                     containerHudBattle;
		public static  UIHudContainer                     containerHudExplo;
		public static  UIWindowManager                    windowManager;
		public static  Canvas                             canvas;
		public static  ControllerHelper                        controllerHelper;
		[SerializeField]
		private        UIHudContainer                     refContainerHudBattle;
		[SerializeField]
		private        UIHudContainer                     refContainerHudExplo;
		[SerializeField]
		private        UIWindowManager                    refWindowManager;
		[SerializeField]
		private        Camera                             uiCamera;
		[SerializeField]
		private        CameraShake                        refCameraShaker;
		[SerializeField]
		private        ControllerHelper                        refControllerHelper;
		/// <summary>
		/// Holds the save picked in the load window until CrtLoad reads it.
		/// </summary>
		private        SaveState                          loadSaveState;

		private void Awake() {
			windowManager = refWindowManager;

			// The true flag includes inactive children, so panels that start disabled are still
			// collected and initialized.
			uis         = GetComponentsInChildren<IUIElement>(true);
			cameraShake = refCameraShaker;

			containerHudBattle = refContainerHudBattle;
			containerHudExplo  = refContainerHudExplo;

			UIManager.canvas  = GetComponentInChildren<Canvas>();
			UIManager.controllerHelper = refControllerHelper;
			UIManager.controllerHelper.gameObject.SetActive(false);

			// Each element gets Initialize, then Hide; elements whose Hide is empty keep their
			// prefab visibility.
			foreach ( IUIElement iUIElement in uis ) {
				iUIElement.Initialize();
				iUIElement.Hide();
			}

			windowManager.Initialize(() => {
				UIArkMechanicus.IsLocked = false;
			});
			var uiMenuPause = windowManager.GetWindow<UIWindowMenuPauseDungeon>();
			// Resume closes the window and re-enables input. The other two callbacks, when ironman
			// is true, first save into the current slot, then go to the main menu or quit the
			// application.
			uiMenuPause.Setup(windowManager, () => {
				windowManager.Close();

				InputManager.SetProviderActive(true);
			}, ironman => {
				if ( ironman ) {
					TaskSaveGame.Save(SaveState.Data.TYPE.NORMAL, SaveManager.Get().data.index, out var saveResult);
				}

				UILoading.Instance.GoTo(GameStateConfig.mainMenu, null, true);
			}, ironman => {
				if ( ironman ) {
					TaskSaveGame.Save(SaveState.Data.TYPE.NORMAL, SaveManager.Get().data.index, out var saveResult);
				}

				Application.Quit();
			});
			{
				var uiSaveGame = windowManager.GetWindow<UIWindowSaveGame>();
				// Overwrite saves into the chosen save's slot index and new save uses
				// SaveManager's last unused index. Both return the SaveResult to the window.
				uiSaveGame.Setup(windowManager, () => {
					windowManager.Open(uiMenuPause);
				}, replaceSaveState => {
					TaskSaveGame.Save(SaveState.Data.TYPE.NORMAL, replaceSaveState.data.index, out var saveResult);

					return saveResult;
				}, () => {
					TaskSaveGame.Save(SaveState.Data.TYPE.NORMAL, SaveManager.GetLastUnusedIndex(), out var saveResult);

					return saveResult;
				});

				var uiLoadGame = windowManager.GetWindow<UIWindowLoadGame>();
				uiLoadGame.Setup(windowManager, () => {
					windowManager.Open(uiMenuPause);
				}, saveState => {
					windowManager.Close();

					Load(saveState);
				});

				var uiSettings = windowManager.GetWindow<UIWindowSettings>();
				uiSettings.Setup(windowManager, () => {
					windowManager.Open(uiMenuPause);
				});

				var uiSettingsConsole = windowManager.GetWindow<UIWindowSettingsConsole>();
				uiSettingsConsole.Setup(() => {
					windowManager.Open(uiMenuPause);
				});

				var uiDifficultySettings = windowManager.GetWindow<UIWindowDifficultySettings>();
				uiDifficultySettings.Setup(windowManager, () => {
					windowManager.Open(uiMenuPause);
				}, () => {
					windowManager.Open(uiMenuPause);
				});

				Shader.SetGlobalFloat("HUBNOOSPHERE", 1);
				
				ControllerManager.SetControllerHelper(controllerHelper);
			}
		}

		private void Update() {
			
		}

		/// <summary>
		/// Returns the first collected element castable to T, or null when none matches; with
		/// several of one type, only the first found is reachable.
		/// </summary>
		public static T GetUI<T>() where T : class, IUIElement {
			foreach ( IUIElement iUIElement in uis ) {
				T t = iUIElement as T;
				if ( t != null ) {
					return t;
				}
			}

			return default;
		}

		/// <summary>
		/// Clears the helper registered at the end of Awake, so ControllerManager isn't left
		/// holding this scene's helper.
		/// </summary>
		private void OnDestroy() {
			ControllerManager.SetControllerHelper(null);
		}

		/// <summary>
		/// A null container returns null instead of throwing, so callers must handle a null UIHud.
		/// </summary>
		public static UIHud AddHud(UIHudContainer container, GameObject hudGameObject, Transform targetToFollow, Camera hudCamera) {
			if ( container == null ) {
				return null;
			}

			return container.Add(hudGameObject, targetToFollow, hudCamera);
		}

		public static UIHud AddHud(UIHudContainer container, GameObject hudGameObject, Vector3 targetToFollow, Camera hudCamera) {
			if ( container == null ) {
				return null;
			}

			return container.Add(hudGameObject, targetToFollow, hudCamera);
		}

		/// <summary>
		/// Unlike AddHud, container must be non-null here.
		/// </summary>
		public static void RemoveHud(UIHudContainer container, GameObject gameObject) {
			container.Remove(gameObject);
		}

		void Load(SaveState saveState) {
			loadSaveState = saveState;

			// CrtLoad takes no parameters, so the chosen save is passed through loadSaveState.
			UILoading.Instance.Show(0.3f, CrtLoad);
		}

		/// <summary>
		/// Waits one frame, loads the slot, then either reports failure or moves on to the scene
		/// for the loaded state.
		/// </summary>
		IEnumerator CrtLoad() {
			yield return 0;

			var saveState = loadSaveState;
			GameLoadSaveState.Load(saveState.data.index, out var result);
			// On failure, the info window's button reopens the load window and the loading screen
			// is hidden, leaving the player in the current scene.
			if ( result.state == SaveResult.STATE.FAIL ) {
				var uiInfo = windowManager.Open<UIWindowInfo>();
				uiInfo.Setup(ScriptLocalization.Game.WindowPauseSave, I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_WindowInfoLoadFailed, result.error), () => {
					windowManager.Open<UIWindowLoadGame>();
				});

				UILoading.Instance.Hide(0.3f);
			} else {

				// Ark saves go to the meta scene; dungeon and battle saves both load the dungeon
				// scene with DungeonManager.isLoadingSave set to true.
				if ( SaveManager.Get().IsState(SaveState.Data.STATE.ARK_MECHANICUS) ) {
					UILoading.Instance.GoTo(GameStateConfig.meta);
				} else if ( SaveManager.Get().IsState(SaveState.Data.STATE.DUNGEON) ) {
					UILoading.Instance.GoTo(GameStateConfig.dungeon, () => {
						DungeonManager.isLoadingSave = true;
					});
				} else if ( SaveManager.Get().IsState(SaveState.Data.STATE.BATTLE) ) {
					UILoading.Instance.GoTo(GameStateConfig.dungeon, () => {
						DungeonManager.isLoadingSave = true;
					});
				}
			}
		}
	}
}
