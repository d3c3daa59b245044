/*
 * Builds in code the object tree that the menu windows expect to find in a scene, so tests can
 * drive them without a scene file. The constructor resets the platform and contexts, registers a
 * freshly built hint bar, and gives the manager its container and blocker. The Add methods then
 * create windows under that container, each with named child objects for its fields. A test adds
 * its windows, calls Initialize, then calls Settle after each action and reads the bar back
 * through Hint. Errors logged anywhere in the process collect in one static list, which Settle
 * turns into a failure.
 */
using System.Collections.Generic;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.UI;
using Mechanicus.UI.Window;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.GameSystems.Ui;
using ZenveVik.Platform;
using Choice = Mechanicus.UI.Window.UIWindowNewGameExtraSettingsOption.Choice;

namespace Game.Tests
{
    /// <summary>
    /// The menu windows as a scene holds them: a controller hint bar handed to the ControllerManager,
    /// a window container whose child objects carry the windows with their serialized fields, and the
    /// UIWindowManager that the scene's host (hub, dungeon or main menu) initializes and wires.
    /// </summary>
    public class MenuWindowsScene
    {
        /// <summary>
        /// Created with the scene object; the constructor fills its container and blocker fields
        /// before a test can call Initialize.
        /// </summary>
        public readonly UIWindowManager Manager = new UIWindowManager();
        public readonly GameObject Container;
        public readonly ControllerHelper Helper;
        public readonly GameObject BackgroundBlocker;

        /// <summary>Exceptions the frame loop caught and logged (a coroutine or an engine message that threw).</summary>
        static readonly List<string> errors = new List<string>();

        /// <summary>
        /// Subscribes a single time, when the type is first used, so all scenes share one handler.
        /// Only Exception and Error entries are kept; warnings and plain logs are ignored.
        /// </summary>
        static MenuWindowsScene()
        {
            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                if (type == LogType.Exception || type == LogType.Error)
                    errors.Add(condition);
            };
        }

        public MenuWindowsScene()
        {
            // The list is static and outlives each scene, so it is emptied here; without this, an
            // error from an earlier test would fail the next test's Settle.
            errors.Clear();
            Input.Clear();
            // Keeps logging on so that error messages are dispatched to the handler registered in
            // the static constructor.
            Debug.unityLogger.logEnabled = true;
            // As the start scene does: the store platform and the loaded context assets.
            Platform.Initialize(new Steam(), new SteamConfig());
            GameContextSystem.ResetContexts(true);
            GameContextSystem.Load();

            // Hint reads back from this same object, so it sees whatever the ControllerManager
            // puts on the bar registered here.
            Helper = BuildControllerHelper();
            ControllerManager.SetControllerHelper(Helper);

            // The container is created active, so windows parented under it become active in the
            // hierarchy once AddWindow switches them on.
            Container = new GameObject("Windows");
            Container.AddComponent<UIWindowContainer>();
            BackgroundBlocker = new GameObject("BackgroundBlocker");
            // Both manager fields are filled here, well before Initialize, which runs only when
            // the test calls it.
            Manager.Set("windowContainer", Container.GetComponent<UIWindowContainer>())
                .Set("backgroundUiBlocker", BackgroundBlocker);
        }

        /// <summary>The hint text shown in a slot of the bar's first skin (null when hidden).</summary>
        public string Hint(int action)
        {
            // The path follows Skin: Skin1, then Action1 to Action8. Any other action number makes
            // Find return null and the GetComponent call throw. Only the first skin is read, even
            // though the bar has two.
            TextMeshProUGUI text = Helper.transform.Find("Skin1").Find("Action" + action).GetComponent<TextMeshProUGUI>();
            // An inactive slot counts as hidden and yields null even if its text is still set; for
            // example, a slot switched off after showing a hint returns null, not the old text.
            return text.gameObject.activeSelf ? text.text : null;
        }

        /// <summary>What the scene host's Start does once the windows are in place.</summary>
        public void Initialize(System.Action onClose = null)
        {
            Manager.Initialize(onClose);
        }

        /// <summary>Runs the frame loop until the manager's open/close coroutines are done; fails on any exception it logged.</summary>
        public void Settle()
        {
            // Runs a fixed ten frames rather than waiting on the coroutines themselves, so a
            // window whose open or close takes longer would still be mid-transition when this
            // returns. The list is not cleared when it throws, so later Settle calls on the same
            // scene fail with the same errors.
            for (int i = 0; i < 10; i++)
                EngineLoop.Step();
            if (errors.Count > 0)
                throw new System.InvalidOperationException(string.Join("\n", errors));
        }

        /// <summary>
        /// Creates a named object under the parent and returns the component added to it. The name
        /// matters because Hint and AddSettings look children up by name.
        /// </summary>
        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Works like the generic form but returns the bare object, for fields that hold a
        /// GameObject or whose object needs more than one component.
        /// </summary>
        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>
        /// The bar carries two skins built the same way, each with a title and eight action slots.
        /// </summary>
        static ControllerHelper BuildControllerHelper()
        {
            GameObject go = new GameObject("ControllerHelper");
            return go.AddComponent<ControllerHelper>().Set("skin1", Skin(go, "Skin1")).Set("skin2", Skin(go, "Skin2"));
        }

        static ControllerHelperSkin Skin(GameObject helper, string name)
        {
            GameObject container = Child(helper, name);
            // The skin is created with its container, then its texts are filled. This gives fields
            // txtTitle and txtAction1 to txtAction8, matching child objects Title and Action1 to
            // Action8.
            ControllerHelperSkin skin = new ControllerHelperSkin { container = container };
            skin.Set("txtTitle", Child<TextMeshProUGUI>(container, "Title"));
            for (int i = 1; i <= 8; i++)
                skin.Set("txtAction" + i, Child<TextMeshProUGUI>(container, "Action" + i));
            return skin;
        }

        /// <summary>A window object under the container, woken with its fields already set.</summary>
        T AddWindow<T>(System.Action<GameObject, T> fill) where T : UIWindow
        {
            // The object is switched off before the component is added, so the window's Awake is
            // deferred until the final SetActive, after fill has set its fields. Adding the
            // component to an active object would wake it with empty fields.
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            // Parented before waking, so the window already sits under the container when its
            // Awake runs.
            go.transform.SetParent(Container.transform);
            T window = go.AddComponent<T>();
            fill(go, window);
            go.SetActive(true);
            return window;
        }

        /// <summary>
        /// Each field name doubles as the child object's name; for example, "txtTitle" becomes a
        /// child named txtTitle whose text fills the field txtTitle.
        /// </summary>
        static void Texts(GameObject go, UIWindow window, params string[] fields)
        {
            foreach (string field in fields)
                window.Set(field, Child<TextMeshProUGUI>(go, field));
        }

        public UIWindowWarning AddWarning()
        {
            // The warning, info and save-in-progress windows differ only in type; each gets a
            // title text and a message text.
            return AddWindow<UIWindowWarning>((go, w) => Texts(go, w, "txtTitle", "txtMessage"));
        }

        public UIWindowInfo AddInfo()
        {
            return AddWindow<UIWindowInfo>((go, w) => Texts(go, w, "txtTitle", "txtMessage"));
        }

        public UIWindowSaveInProgress AddSaveInProgress()
        {
            return AddWindow<UIWindowSaveInProgress>((go, w) => Texts(go, w, "txtTitle", "txtMessage"));
        }

        public UIWindowMenuPause AddMenuPause()
        {
            return AddWindow<UIWindowMenuPause>((go, w) =>
            {
                // The first selectable is a real Button, while btnSave and btnLoad get bare
                // objects with no component on them.
                w.firstSelectable = Child<Button>(go, "BtnBackGame");
                w.Set("btnSave", Child(go, "BtnSave")).Set("btnLoad", Child(go, "BtnLoad"));
            });
        }

        public UIWindowMenuPauseDungeon AddMenuPauseDungeon()
        {
            return AddWindow<UIWindowMenuPauseDungeon>((go, w) =>
            {
                w.firstSelectable = Child<Button>(go, "BtnBackGame");
                w.Set("btnSave", Child(go, "BtnSave")).Set("btnLoad", Child(go, "BtnLoad"));
                // Each of the three extra buttons gets a Button and a UIButtonGreen on the same
                // object, and the window field receives the UIButtonGreen.
                foreach (string button in new[] { "btnSkipTutorial", "btnBackShip", "btnSkipBattle" })
                {
                    GameObject b = Child(go, button);
                    b.AddComponent<Button>();
                    w.Set(button, b.AddComponent<Mechanicus.ArkMechanicus.UI.UIButtonGreen>());
                }
            });
        }

        /// <summary>The save list with its prefabs: a row (with its gamepad scrollbar link) and the "no save" line.</summary>
        public UIWindowLoadGame AddLoadGame()
        {
            // The prefab root is a separate inactive object outside the container, so the row
            // template and its components stay asleep. The window receives the row's item
            // component and the "no save" object as its templates.
            GameObject prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            GameObject row = Child(prefabs, "SaveRow");
            // The button and gamepad-scrollbar components sit on the same object as the item, so
            // the template object carries all three.
            row.AddComponent<UiButton>();
            row.AddComponent<UiButtonGamepadScrollbar>();
            UIWindowLoadGameItem item = row.AddComponent<UIWindowLoadGameItem>()
                .Set("imgBg", Child<Image>(row, "Bg"))
                .Set("imgScreenshot", Child<Image>(row, "Screenshot"))
                .Set("txtLine1", Child<TextMeshProUGUI>(row, "Line1"))
                .Set("txtLine2", Child<TextMeshProUGUI>(row, "Line2"))
                .Set("txtLine3", Child<TextMeshProUGUI>(row, "Line3"));
            GameObject none = Child(prefabs, "NoSave");

            return AddWindow<UIWindowLoadGame>((go, w) => w
                .Set("prefabSaveStateItem", item)
                .Set("prefabSaveStateNone", none)
                .Set("containerItems", Child(go, "Items").transform)
                .Set("scrollbar", Child<Scrollbar>(go, "Scrollbar")));
        }

        /// <summary>The save list with its row prefab, the new-save name field and its panel.</summary>
        public UIWindowSaveGame AddSaveGame()
        {
            // Uses the same template scheme as the load list, with an inactive root outside the
            // container. Here the row adds a save button, and there is no "no save" template.
            GameObject prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            GameObject row = Child(prefabs, "SaveRow");
            row.AddComponent<UiButton>();
            row.AddComponent<UiButtonGamepadScrollbar>();
            UIWindowSaveGameItem item = row.AddComponent<UIWindowSaveGameItem>()
                .Set("imgBg", Child<Image>(row, "Bg"))
                .Set("imgScreenshot", Child<Image>(row, "Screenshot"))
                .Set("txtLine1", Child<TextMeshProUGUI>(row, "Line1"))
                .Set("txtLine2", Child<TextMeshProUGUI>(row, "Line2"))
                .Set("txtLine3", Child<TextMeshProUGUI>(row, "Line3"))
                .Set("btnSave", Child(row, "BtnSave"));

            return AddWindow<UIWindowSaveGame>((go, w) =>
            {
                w.Set("prefabSaveStateItem", item)
                    .Set("bgNew", Child(go, "BgNew"))
                    .Set("containerItems", Child(go, "Items").transform)
                    .Set("scrollbar", Child<Scrollbar>(go, "Scrollbar"));
                w.saveStateNameInputField = Child<TMP_InputField>(go, "Name");
                GameObject panel = Child(go, "NewSavePanel");
                // The panel's CanvasGroup sits on the panel object itself and is handed to the
                // UIPanel as its canvasGroup.
                w.newSavePanel = panel.AddComponent<UIPanel>().Set("canvasGroup", panel.AddComponent<CanvasGroup>());
            });
        }

        /// <summary>The settings window with its controls and one key-binding row per given action.</summary>
        public UIWindowSettings AddSettings(params GameConfigKeyBinding.GameAction[] bindings)
        {
            return AddWindow<UIWindowSettings>((go, w) =>
            {
                // The master volume slider is created once as firstSelectable and then found again
                // by its name, so both fields refer to the same Slider.
                w.Set("firstSelectable", Child<Slider>(go, "sliderMasterVolume"));
                w.Set("sliderMasterVolume", w.transform.Find("sliderMasterVolume").GetComponent<Slider>());
                foreach (string slider in new[] { "sliderMusicVolume", "sliderSoundEffectVolume" })
                    w.Set(slider, Child<Slider>(go, slider));
                foreach (string toggle in new[] { "toggleFullscreen", "toggleVsync", "toggleRunInBackground", "toggleAntialiasing",
                             "toggleAmbiantOcclusion", "toggleBloom", "toggleMotionBlur", "toggleReflections", "toggleAnalytics" })
                    w.Set(toggle, Child<Toggle>(go, toggle));
                Texts(go, w, "txtResolution", "txtPanCamera", "txtSpinCamera");
                w.Set("btnPrevResolution", Child(go, "btnPrevResolution"))
                    .Set("btnNextResolution", Child(go, "btnNextResolution"));

                GameObject alreadyUsed = Child(go, "WindowAlreadyUse");
                w.Set("windowAlreadyUse", alreadyUsed);
                // Adds one row per given action, named after the action. Passing no actions leaves
                // the tab empty; passing an action twice gives two rows with the same name.
                GameObject tab = Child(go, "TabKeyboard");
                foreach (GameConfigKeyBinding.GameAction action in bindings)
                    AddKeyBindingRow(tab, action);
            });
        }

        static void AddKeyBindingRow(GameObject tab, GameConfigKeyBinding.GameAction action)
        {
            GameObject row = Child(tab, action.ToString());
            // Adding a RectTransform to the Dialog child replaces its plain Transform, and that
            // RectTransform is what ButtonDialog holds.
            row.AddComponent<UIKeyBindingItem>()
                .Set("gameAction", action)
                .Set("keyLabel", Child<TextMeshProUGUI>(row, "Key"))
                .Set("ButtonDialog", Child(row, "Dialog").AddComponent<RectTransform>());
        }

        /// <summary>A stepper with one choice per given value, shown as that value.</summary>
        static UIWindowNewGameExtraSettingsOption Option(GameObject parent, string name, params int[] values)
        {
            // Builds one choice per value, in the given order, with the value as its data and its
            // decimal text as its label. For example, 0, 3, 5 gives three choices labelled "0",
            // "3" and "5"; no values gives an empty list.
            GameObject go = Child(parent, name);
            List<Choice> choices = new List<Choice>();
            foreach (int value in values)
                choices.Add(new Choice { data = value, overrideText = value.ToString() });
            return go.AddComponent<UIWindowNewGameExtraSettingsOption>()
                .Set("btnPrev", Child(go, "Prev"))
                .Set("btnNext", Child(go, "Next"))
                .Set("txtData", Child<TextMeshProUGUI>(go, "Data"))
                .Set("choices", choices);
        }

        public UIWindowDifficultySettings AddDifficultySettings()
        {
            return AddWindow<UIWindowDifficultySettings>((go, w) =>
            {
                // Each stepper gets its own value list of two to four choices, while the marker
                // and warning container fields below get bare objects.
                w.Set("firstSelectable", Child<Button>(go, "First"));
                w.Set("optDifficulty", Option(go, "optDifficulty", 0, 1, 2, 3));
                w.Set("optAwakeningRoom", Option(go, "optAwakeningRoom", 0, 1, 2, 3));
                w.Set("optAwakeningTurn", Option(go, "optAwakeningTurn", 0, 1, 2));
                w.Set("optExtraNecron", Option(go, "optExtraNecron", -1, 0, 1));
                w.Set("optNecronLife", Option(go, "optNecronLife", -1, 0, 1));
                w.Set("optExtraFight", Option(go, "optExtraFight", -1, 0, 1));
                w.Set("optExtraMovement", Option(go, "optExtraMovement", -1, 1, 2));
                w.Set("optDiscipline", Option(go, "optDiscipline", 0, 1));
                w.Set("optBlackstoneModifier", Option(go, "optBlackstoneModifier", 0, 1));
                w.Set("optCanticle", Option(go, "optCanticle", 0, 3, 5));
                foreach (string toggle in new[] { "toggleSkillCooldown", "toggleEnhancedExploration", "toggleNarrativeEvent", "toggleGlyphEvent" })
                    w.Set(toggle, Child<Toggle>(go, toggle));
                foreach (string marker in new[] { "achievementWarningContainer", "awakeningRoomAchievementsDisabled", "awakeningTurnAchievementsDisabled",
                             "extraNecronAchievementsDisabled", "necronLifeAchievementsDisabled", "extraFightAchievementsDisabled",
                             "narrativeEventAchievementsDisabled", "glyphEventAchievementsDisabled", "blackstoneModifierAchievementsDisabled",
                             "canticleAchievementsDisabled", "settingsWarningContainer" })
                    w.Set(marker, Child(go, marker));
                Texts(go, w, "txtDifficultyModifierExtraNecron", "txtDifficultyModifierNecronLife", "txtDifficultyModifierExtraFight");
            });
        }
    }
}
