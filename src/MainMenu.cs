/*
 * Drives the title screen. Start picks the logo for the owned DLC, loads the two config scenes if
 * they are missing, starts ambience and music, and wires each window's close and confirm
 * callbacks. It then animates the menu entries in and hands selection to the controller. New games
 * go through NewGame, while Continue and the load window go through Load, which stores the chosen
 * save and runs CrtLoad once the loading screen covers the view. The static clicked flag blocks a
 * second start or continue until a failed load clears it. Update toggles a noosphere view while
 * its input is held, tweening a shader global and a post-process weight, and shows the credits
 * button only during that view.
 */
using System.Collections;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.GameSystems.Ui;
using ZenveVik.GameSystems.Utils.EventTriggers;
using ZenveVik.Log;
using ZenveVik.Platform;
using ZenveVik.Utils;
using ZenveVik.Utils.Fmod;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.UI;
using Mechanicus.Game;
using Mechanicus.Saves;
using Mechanicus.UI;
using Mechanicus.UI.Window;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

/// <summary>
/// Awake stores the component in the static instance so the small per-button scripts can reach
/// windowManager and OpenNewGame; only the most recently awakened menu is referenced.
/// </summary>
public class MainMenu : MonoBehaviour {

    //PRIVATE

    static private bool clicked;

    /// <summary>
    /// Both FMOD instances are created in Start and stopped together in StopAmbient.
    /// </summary>
    private FmodEventInstance ambMenu;
    private FmodEventInstance mainMenu;

    [SerializeField] GameObject uiContainer;
    [SerializeField] ControllerHelper controllerHelper;
    public UIWindowManager windowManager;
    [SerializeField] ParticleSystem particleCaestus;
    [SerializeField] PostProcessVolume postProcessVolumeNoosphere;	

    [SerializeField] Button buttonContinue;
    [SerializeField] Button buttonNewGame;
    [SerializeField] Button buttonSettings;
    [SerializeField] UiButton buttonSettingsGamepad;   
    [SerializeField] Button buttonCredits;
    [SerializeField] UiButton buttonCreditsGamepad;
    [SerializeField] MainMenuRollover menuRollOver;

	SaveState lastSaveState;
    private bool inNoosphere;
    /// <summary>
    /// When true at Start, the credits window opens and the flag goes back to false, so it fires
    /// once per setting.
    /// </summary>
    public static bool fromEndGame;

	[SerializeField] MainMenuElements mainMenuElements;
    [SerializeField] GameObject FirstSelected;

    [SerializeField] MainMenuLogo logo;
    [SerializeField] MainMenuLogo logoHeretek;
    [SerializeField] MainMenuLogo logoHeretekPlus;
    [SerializeField] GameObject dlcMenuExtra;
    [SerializeField] GameObject btnHeretekBuy;
    //PUBLIC
    public static MainMenu instance;    
    
    /// <summary>
    /// Nooslider 0 matches the noosphere being off; continue, credits and rollover stay hidden
    /// until Start or the noosphere shows them.
    /// </summary>
    void Awake () {
        instance = this;

        Shader.SetGlobalFloat("Nooslider", 0f);
        Shader.SetGlobalFloat("HUBNOOSPHERE", 1f);
        // default value is off
        controllerHelper.gameObject.SetActive(false);
        buttonCredits.gameObject.SetActive(false);
        buttonContinue.gameObject.SetActive(false);
        menuRollOver.gameObject.SetActive(false);
        // Registered here and cleared back to null in OnDestroy.
        ControllerManager.SetControllerHelper(controllerHelper);
    }

    void OnEnable() {
        // Paired with the removal in OnDisable so a disabled or destroyed menu stops receiving
        // controller-type changes.
        ControllerManager.OnControllerTypeChange += OnGamepadMode;
    }

    void OnDisable() {
        ControllerManager.OnControllerTypeChange -= OnGamepadMode;
    }

    /// <summary>
    /// Switching to a gamepad puts focus back on FirstSelected so gamepad navigation has a starting
    /// object.
    /// </summary>
    private void OnGamepadMode(ControllerManager.CONTROLLER_TYPE controllerType) {
        if (controllerType == ControllerManager.CONTROLLER_TYPE.GAMEPAD) {
            ControllerManager.SetSelectedObject(FirstSelected);
        }
    }
					
	/// <summary>
	/// Runs as a coroutine so it can wait a frame after each additive scene load and then wait for
	/// the entry animation before enabling selection.
	/// </summary>
	IEnumerator Start () {
        logo.gameObject.SetActive(false);
        logoHeretek.gameObject.SetActive(false);
        logoHeretekPlus.gameObject.SetActive(false);
        dlcMenuExtra.SetActive(false);
        // Heretek Plus is tested first, so an owner of both DLCs sees only the Plus logo; either
        // DLC also shows the extra menu.
        if (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK_PLUS)) {
            logoHeretekPlus.Show();
            dlcMenuExtra.SetActive(true);
        }
        else if (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK)) {
            logoHeretek.Show();
            dlcMenuExtra.SetActive(true);
        }
        else {
            logo.Show();
        }
        
		btnHeretekBuy.SetActive(false);
        // The buy button stays visible whenever the base Heretek DLC is missing, whatever the Plus
        // check found.
        if (!Platform.Get().HasDlc(DlcConfig.DLC_HERETECK)) {
            btnHeretekBuy.SetActive(true);
        }
        
        // Clears a lock that may still be set from an earlier run of this scene, since the field
        // is static.
        clicked = false;

        Scene sceneConfig = SceneManager.GetSceneByName("Config");
        if (!sceneConfig.isLoaded) {
            // A non-async scene load finishes on the next frame, hence the single-frame yield
            // before the second scene is checked.
            SceneManager.LoadScene("Config", LoadSceneMode.Additive);
            yield return 0;
        }
        Scene sceneConfigUi = SceneManager.GetSceneByName(SceneConfig.CONFIG_UI_SCENE_NAME);
        if (!sceneConfigUi.isLoaded) {
            SceneManager.LoadScene(SceneConfig.CONFIG_UI_SCENE_NAME, LoadSceneMode.Additive);
            yield return 0;
        }


        ambMenu = new FmodEventInstance("event:/Ambiance/AMB_sfx_Menu_Intro");
        ambMenu.Start(3f);
        mainMenu = new FmodEventInstance("event:/Music/M_Music_MainMenu");
        mainMenu.Start(0f);
        
        Shader.SetGlobalColor("MechanicusPrimaryColor", GameplayConfig.marsPrimaryColor);
        Shader.SetGlobalFloat("MechanicusPrimaryIntensity", GameplayConfig.marsPrimaryIntensity);
        Shader.SetGlobalColor("MechanicusSecondaryColor", GameplayConfig.marsSecondaryColor);

        windowManager.Initialize();

		var uiNewGame = windowManager.GetWindow<UIWindowNewGame>();
		// Cancel only closes; confirm closes first and then starts the game with the chosen data.
		uiNewGame.Setup(windowManager, () => {
			windowManager.Close();
		}, (data) => {
			windowManager.Close();
			NewGame(data);
		});
		var uiLoadSave = windowManager.GetWindow<UIWindowLoadGame>();
		// Cancel re-reads the save list through RefreshContinue before closing so the continue
		// button matches the saves left; picking a save closes the window and loads it.
		uiLoadSave.Setup(windowManager, () => {
			RefreshContinue();
			windowManager.Close();
		}, (saveState) => {
			windowManager.Close();
			Load(saveState);
		});
		var uiCredits = windowManager.GetWindow<UIWindowCredits>();
		uiCredits.Setup(windowManager, () => {
            windowManager.Close();
            // Moves focus off the gamepad credits button onto settings, the same redirect Update
            // applies each frame outside the noosphere.
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == buttonCreditsGamepad.gameObject) {
                ControllerManager.SetSelectedObject(buttonSettingsGamepad.gameObject);
                menuRollOver.Focus(buttonSettings.gameObject);
            }
		});
		var uiSettings = windowManager.GetWindow<UIWindowSettings>();
		uiSettings.Setup(windowManager, () => {
            windowManager.Close();
		});
        var uiSettingsConsole = windowManager.GetWindow<UIWindowSettingsConsole>();
        uiSettingsConsole.Setup(()=> {
            windowManager.Close();
        });

        // Every IPreparable under the container, inactive ones included, is prepared before any
        // IInitializable is initialized.
        foreach (var item in uiContainer.GetComponentsInChildren<IPreparable>(true)) item.Prepare();
		foreach (var item in uiContainer.GetComponentsInChildren<IInitializable>(true)) item.Initialize();

		// Takes the save with the latest dateUpdated; with no saves FirstOrDefault yields null, so
		// continue stays hidden and New Game remains the default focus.
		lastSaveState = SaveManager.GetAllSaveStates().OrderByDescending(state => state.data.dateUpdated).FirstOrDefault();
		
        GameObject defaultSelectedButton = buttonNewGame.gameObject;
		if(lastSaveState != null) {
			buttonContinue.gameObject.SetActive(true);
            defaultSelectedButton = buttonContinue.gameObject;
		}

        if (fromEndGame) {
            fromEndGame = false;
            //open credits
            windowManager.Open<UIWindowCredits>();
        }

        // Debug console commands, removed by the same names in OnDestroy.
        Console.AddCommand("DefaultInfo", GameConfig.ReportDefaultInfo);
        Console.AddCommand("Hierarchy", UnityDebug.GetHierarchy);
        Console.AddCommand("GameContext", GameContextSystem.GetLogStringContexts);


        // Waits for the staggered entry animation before showing the rollover and setting focus,
        // so nothing is selected while entries fade in.
        yield return StartCoroutine(mainMenuElements.Display());
		menuRollOver.gameObject.SetActive(true);

		// Focus goes to continue when a save exists, otherwise New Game; the context set next is
		// what Update checks before redirecting the credits focus.
		SelectDefaultGameObject(defaultSelectedButton);
        GameContextSystem.SetContext(GameContextMainMenu.Instance, GameContextSystem.INDEX.MAIN);

        yield return 0;

        // One frame later FirstSelected replaces that selection in the controller.
        ControllerManager.SetSelectedObject(FirstSelected);					//selecciona el primer boton
    }

    /// <summary>
    /// Repeats Start's newest-save query; if no save remains and continue had focus, focus moves to
    /// New Game so it doesn't rest on a hidden button.
    /// </summary>
    void RefreshContinue() {
		lastSaveState = SaveManager.GetAllSaveStates().OrderByDescending(state => state.data.dateUpdated).FirstOrDefault();
		if(lastSaveState != null) {
			buttonContinue.gameObject.SetActive(true);
		} else {
			buttonContinue.gameObject.SetActive(false);
			if(EventSystem.current != null && EventSystem.current.currentSelectedGameObject == buttonContinue.gameObject) SelectDefaultGameObject(buttonNewGame.gameObject);
		}
	}

	/// <summary>
	/// Keeps the controller selection and the rollover highlight on the same object.
	/// </summary>
	void SelectDefaultGameObject(GameObject go) {
		ControllerManager.SetSelectedObject(go);
		menuRollOver.Focus(go);
	}

	/// <summary>
	/// Undoes what Awake and Start registered: console commands, audio, game contexts and the
	/// controller helper.
	/// </summary>
	void OnDestroy() {
        Console.RemoveCommand("DefaultInfo");
        Console.RemoveCommand("Hierarchy");
        Console.RemoveCommand("GameContext");

        StopAmbient();
        GameContextSystem.ResetContexts();
        ControllerManager.SetControllerHelper(null);
    }

	/// <summary>
	/// The noosphere follows press and release of right shoulder 2 on a gamepad or the bound key
	/// otherwise, so it lasts only while the input is held.
	/// </summary>
	void Update() {
        if (!inNoosphere && GameContextSystem.HasContext(GameContext<GameContextMainMenu>.Instance) && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == buttonCreditsGamepad.gameObject) {
            ControllerManager.SetSelectedObject(buttonSettingsGamepad.gameObject);
            menuRollOver.Focus(buttonSettings.gameObject);
        }

        if(ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD) {
            if(ControllerManager.Player != null) {
                if(ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_2))) ActiveNoosphere();
                if(ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_2))) DeactiveNoosphere();
            }
        }
        else {
            if(Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionNoosphere))) ActiveNoosphere();
            if(Input.GetKeyUp(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionNoosphere))) DeactiveNoosphere();
        }
    }

    /// <summary>
    /// Each tween is killed by its id before a new one starts, so a quick press and release never
    /// leaves two tweens driving Nooslider or the weight; both reach 1 in 0.5 seconds.
    /// </summary>
    private void ActiveNoosphere() {
        inNoosphere = true;
        particleCaestus.gameObject.SetActive(true);
        buttonCredits.gameObject.SetActive(true);

        DOTween.Kill(TweenConfig.ID.TWEEN_ADJUST_COLOR);
        DOTween.To(() => Shader.GetGlobalFloat("Nooslider"), x => Shader.SetGlobalFloat("Nooslider", x), 1f, 0.5f).SetId(TweenConfig.ID.TWEEN_ADJUST_COLOR);

        DOTween.Kill(TweenConfig.ID.TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT);
        DOTween.To(() => postProcessVolumeNoosphere.weight, x => postProcessVolumeNoosphere.weight = x, 1f, 0.5f).SetId(TweenConfig.ID.TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT);

        
    }

    /// <summary>
    /// Mirror of ActiveNoosphere, tweening both values back to 0 from wherever they had reached.
    /// </summary>
    private void DeactiveNoosphere() {
        inNoosphere = false;
        particleCaestus.gameObject.SetActive(false);
        buttonCredits.gameObject.SetActive(false);

        DOTween.Kill(TweenConfig.ID.TWEEN_ADJUST_COLOR);
        DOTween.To(() => Shader.GetGlobalFloat("Nooslider"), x => Shader.SetGlobalFloat("Nooslider", x), 0f, 0.5f).SetId(TweenConfig.ID.TWEEN_ADJUST_COLOR);
        
        DOTween.Kill(TweenConfig.ID.TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT);
        DOTween.To(() => postProcessVolumeNoosphere.weight, x => postProcessVolumeNoosphere.weight = x, 0f, 0.5f).SetId(TweenConfig.ID.TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT);


    }

    private void StopAmbient() {        
        ambMenu.Stop(3f);
        mainMenu.Stop(1f);
    }

    /// <summary>
    /// Locks the controller type to the one active now, both in GameConfig and on the
    /// ControllerManager asset, before a game is started or loaded.
    /// </summary>
    void SetControllerType() {
        GameConfig.OVERRIDE_CONTROLLER_TYPE = true;
        GameConfig.OVERRIDED_CONTROLLER_TYPE = ControllerManager.GetControllerType();

        ControllerManager controllerManager = AssetLibrary.Get<ControllerManager>();
        controllerManager.SetOverrideControllerType(ControllerManager.GetControllerType());
    }

    public void OpenNewGame() {
        windowManager.Open<UIWindowNewGame>();
    }

	public void NewGame(GameNewSaveState.Data data) {
        // Guarded by clicked so repeated confirms start only one game.
        if(clicked) return;
        clicked = true;

        SetControllerType();

        // We stop the ambience before giving control to the other scenes, to make
        // sure the script doesn't reference missing FMOD objects.
        StopAmbient();
        
		Platform.Get().AnalyticsGameStart();

		GameNewSaveState.NewGame(data);
		FmodConfig.StopMusic();

		// With skipTutorial the ark data skips the tutorial and loading goes to the meta state;
		// otherwise it goes to the intro.
		if (data.skipTutorial) {
			SaveManager.Get().dataArk.SkipTutorial();
			UILoading.Instance.GoTo(GameStateConfig.meta);
		}
        else {
            UILoading.Instance.GoTo(GameStateConfig.intro);
        }
    }
    public void OnClickBtnContinue() {
		// Does nothing without a save or while a start or load is already under way.
		if(lastSaveState == null) return;
        if(clicked) return;
        clicked = true;
        Load(lastSaveState);
    }

	public void OnClickBtnBuyHeretek() {
		Platform.Get().BuyDlc( DlcConfig.DLC_HERETECK );
	}

    SaveState loadSaveState;
    /// <summary>
    /// The save is kept in a field because CrtLoad, passed as _onCovered, takes no arguments and
    /// reads it once the loading screen covers the view.
    /// </summary>
    void Load(SaveState saveState) {
		SetControllerType();
        loadSaveState = saveState;
		UILoading.Instance.Show(_onCovered: CrtLoad);
    }

    IEnumerator CrtLoad() {
        yield return 0;        
		var saveState = loadSaveState;
        SaveResult result;
        // Loads by the save's index after a one-frame wait.
        GameLoadSaveState.Load(saveState.data.index, out result);
        if (result.state == SaveResult.STATE.FAIL) {
            // The info window shows the load error, and closing it reopens the load window.
            var windowInfo = windowManager.Open<UIWindowInfo>();
            windowInfo.Setup(
                ScriptLocalization.Game.WindowPauseSave,
                I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_WindowInfoLoadFailed, new object[] { result.error }),
                () => {
                    windowManager.Open<UIWindowLoadGame>();
                }
            );
            // On failure the loading screen hides so the error window stays visible; the click
            // lock is cleared so the menu buttons respond again.
            clicked = false;
            UILoading.Instance.Hide();

            yield break;
        }

        FmodConfig.StopMusic();

        // Ark saves go to meta; dungeon and battle saves both go to the dungeon state with
        // DungeonManager.isLoadingSave set, and the loading screen is not hidden automatically.
        if (SaveManager.Get().IsState(SaveState.Data.STATE.ARK_MECHANICUS)) {
            UILoading.Instance.GoTo(GameStateConfig.meta, _autoHide: false);
        }
        else if (SaveManager.Get().IsState(SaveState.Data.STATE.DUNGEON)) {
            UILoading.Instance.GoTo(GameStateConfig.dungeon, () => { DungeonManager.isLoadingSave = true; }, _autoHide: false);
        }
        else if (SaveManager.Get().IsState(SaveState.Data.STATE.BATTLE)) {
            UILoading.Instance.GoTo(GameStateConfig.dungeon, () => { DungeonManager.isLoadingSave = true; }, _autoHide: false);
        }
    }
}
