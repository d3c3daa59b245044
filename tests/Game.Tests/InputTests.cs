/*
 * Drives the dungeon input stack one engine frame at a time. Each test sets the pointer position
 * and key state on UnityEngine.Input, then steps EngineLoop. It then checks which events the
 * interpreters of the current InputManager context raised. The constructor clears input, centres
 * the pointer and cleans InputEvents so nothing from an earlier test leaks in. Every test ends by
 * asserting that the log watch saw no error. The last test covers ControllerManager's switch
 * between mouse and gamepad, and restores the static override flag and I2 parameter managers
 * afterwards.
 */
using System.Collections.Generic;
using Mechanicus.Config;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Input;
using Mechanicus.UI;
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZenveVik.Engine3D;
using ZenveVik.Inputs;
using GridNode = ZenveVik.PathFinding.GridNode;

namespace Game.Tests
{
    /// <summary>
    /// The dungeon's inputs as the player gives them: the device stand-in is set, the frame loop
    /// runs the input manager, whose provider passes the raw inputs to the current contexts, whose
    /// interpreters raise the events the tasks listen to.
    /// </summary>
    public class InputTests : EngineTest, System.IDisposable
    {
        /// <summary>
        /// Captures log output for the whole test so each test can assert at its end that no error
        /// was logged; it is released in Dispose before the engine.
        /// </summary>
        readonly LogWatch log = new LogWatch();

        public InputTests()
        {
            UnityEngine.Input.Clear();
            // Puts the pointer at the screen centre, the same place for every test, instead of
            // wherever the previous test left it.
            UnityEngine.Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            // InputEvents is static and xUnit builds a new instance per test, so this constructor
            // is where it is reset between tests.
            InputEvents.Clean();
        }

        void System.IDisposable.Dispose()
        {
            log.Dispose();
            // Dispose() here resolves to the EngineTest member, so the engine teardown still runs
            // after the log watch is released.
            Dispose();
        }

        [Fact]
        public void PointerOverAGridNodeHoversAndSelectsItWhileTheCameraKeysMoveTheCamera()
        {
            // Builds the camera rig at the origin and a 4 by 4 battle board under it; the test
            // later checks the rig moved away from z = 0.
            CameraContainer camera = DungeonUiScene.CameraRig(Vector3.zero);
            BattleManager battle = DungeonUiScene.Battle(camera, 4, 4);
            GridRoom grid = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1);
            // The node under the world point (1.5, 0, -0.5) is the one the pointer is placed over
            // below.
            GridNode target = grid.GetNode(new Vector3(1.5f, 0f, -0.5f));

            // The battle's camera task and a unit waiting for orders, as their tasks set them.
            BlackboxManager.SetCamera(camera);
            BlackboxManager.ActiveCamera();
            // One frame runs between activating the camera and setting the context, in the order
            // the battle's tasks use.
            EngineLoop.Step();
            InputManager.SetContext<InputContextControlUnit>();
            List<GridNode> hovered = new List<GridNode>();
            List<GridNode> selected = new List<GridNode>();
            // Both handlers attach to the grid-node interpreter of the context just set; Get finds
            // it by context type and interpreter type.
            InputManager.Get<InputContextControlUnit, InputInterpreterGridNode>().OnHovered += hovered.Add;
            InputManager.Get<InputContextControlUnit, InputInterpreterGridNode>().OnSelected += selected.Add;

            // Places the pointer over the target node's projection on screen.
            UnityEngine.Input.mousePosition = DungeonUiScene.ScreenPoint(target.Position);
            // Two frames pass with the pointer resting on the node before any click; the
            // assertions expect a single hover, so a still pointer must not raise it again.
            EngineLoop.Step();
            EngineLoop.Step();
            // Press and release fall on separate frames, and the selection is expected once for
            // this click.
            UnityEngine.Input.Press(KeyCode.Mouse0);
            EngineLoop.Step();
            UnityEngine.Input.Release(KeyCode.Mouse0);
            EngineLoop.Step();

            // Hover and selection each fired exactly once for the target, although the pointer
            // rested on it for four frames.
            Assert.Equal(new[] { target }, hovered);
            Assert.Equal(new[] { target }, selected);

            // Holding the pan-up key moves the rig away from the view, on the floor.
            UnityEngine.Input.Press(KeyCode.W);
            // Ten frames with W held: the rig's z must pass 1 while x stays at 0 to three
            // decimals, so the pan runs along z only.
            EngineLoop.Run(10);
            UnityEngine.Input.Release(KeyCode.W);
            // One frame after the release so the key-up is processed before the position is read.
            EngineLoop.Step();

            Assert.True(camera.transform.position.z > 1f, "camera at " + camera.transform.position);
            Assert.Equal(0f, camera.transform.position.x, 3);
            Assert.Empty(log.Errors);
        }

        [Fact]
        public void PointerOverAUnitHoversItUntilItLeavesAndARightClickCancelsTheSkill()
        {
            DungeonUiScene.CameraRig(Vector3.zero);
            // A Techpriest at (2, 1, 0); the pointer aimed at (2, 2, 0) below is expected to land
            // on it.
            NodeTechpriest unit = DungeonUiScene.Unit("Techpriest", new Vector3(2f, 1f, 0f));
            InputManager.SetContext<InputContextControlSkill>();
            List<INodeControllable> hovered = new List<INodeControllable>();
            List<INodeControllable> selected = new List<INodeControllable>();
            int cancels = 0;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnHovered += hovered.Add;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnSelected += selected.Add;
            // The cancel comes from another interpreter of the same skill context, the one for UI
            // actions.
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnCancel += () => cancels++;

            UnityEngine.Input.mousePosition = DungeonUiScene.ScreenPoint(new Vector3(2f, 2f, 0f));
            // Three frames over the unit let the hover register before the click selects it.
            EngineLoop.Run(3);
            Click(KeyCode.Mouse0);
            // Moving the pointer to (-3, 0, 0), away from the unit, must raise a hover carrying
            // null when it leaves.
            UnityEngine.Input.mousePosition = DungeonUiScene.ScreenPoint(new Vector3(-3f, 0f, 0f));
            EngineLoop.Run(3);
            // A left click over empty space selects nothing, so selected keeps only the unit; the
            // right click that follows cancels once.
            Click(KeyCode.Mouse0);
            Click(KeyCode.Mouse1);

            // Hover events in order: the unit, then null when the pointer left it.
            Assert.Equal(new INodeControllable[] { unit, null }, hovered);
            Assert.Equal(new INodeControllable[] { unit }, selected);
            Assert.Equal(1, cancels);
            Assert.Empty(log.Errors);
        }

        [Fact]
        public void APressStartedOverTheInterfaceNeverReachesTheBoardNorCancels()
        {
            CameraContainer camera = DungeonUiScene.CameraRig(Vector3.zero);
            DungeonUiScene.Battle(camera, 4, 4);
            InputManager.SetContext<InputContextControlUnit>();
            List<GridNode> selected = new List<GridNode>();
            int cancels = 0;
            InputManager.Get<InputContextControlUnit, InputInterpreterGridNode>().OnSelected += selected.Add;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnCancel += () => cancels++;
            // A board cell's screen point; the 200 by 200 panel is centred on it, so the pointer
            // is over both the panel and the board.
            Vector3 point = DungeonUiScene.ScreenPoint(new Vector3(0.5f, 0f, 0.5f));
            GameObject panel = DungeonUiScene.UiPanel(point, new Vector2(200f, 200f));
            UnityEngine.Input.mousePosition = point;
            EngineLoop.Step();

            // While the panel is under the pointer, neither a left click nor a right click reaches
            // the board or the cancel.
            Click(KeyCode.Mouse0);
            Click(KeyCode.Mouse1);
            Assert.Empty(selected);
            Assert.Equal(0, cancels);

            // The panel closed, the same clicks reach the board.
            panel.SetActive(false);
            // With the panel inactive, the same two clicks select one node and cancel once.
            Click(KeyCode.Mouse0);
            Click(KeyCode.Mouse1);
            Assert.Single(selected);
            Assert.Equal(1, cancels);
            Assert.Empty(log.Errors);
        }

        // A player with a pad in hand and no controller fixed by the menu: the game follows the device last used.
        [Fact]
        public void APadsStickSwitchesToTheGamepadWithItsGlyphsAndAMouseMoveSwitchesBack()
        {
            // The override flag is static: it is saved and set to false so the type follows the
            // last device, and the finally block puts it back.
            bool overrideType = GameConfig.OVERRIDE_CONTROLLER_TYPE;
            GameConfig.OVERRIDE_CONTROLLER_TYPE = false;
            try
            {
                MenuWindowsScene windows = new MenuWindowsScene();
                GameObject input = new GameObject("EventSystem");
                // The object stays inactive while its components are added and the module field is
                // set, so their start-up runs on SetActive(true) with everything wired.
                input.SetActive(false);
                input.AddComponent<EventSystem>();
                RewiredStandaloneInputModule module = input.AddComponent<RewiredStandaloneInputModule>();
                // Set assigns the manager's standaloneInputModule field by name to the module
                // added above.
                input.AddComponent<ControllerManager>().Set("standaloneInputModule", module);
                input.AddComponent<I2LocalizationConfig>();
                input.SetActive(true);
                ControllerManager.OpenControllerHelper(ControllerHelper.SKIN.SKIN_1);
                // Gives the helper a Back hint for the cancel action, whose glyph is checked after
                // the switch.
                ControllerManager.ControllerHelper.SetAction1("Back", I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
                EngineLoop.Step();
                // With no device used yet, the type starts at MOUSE.
                Assert.Equal(ControllerManager.CONTROLLER_TYPE.MOUSE, ControllerManager.GetControllerType());

                Rewired.Joystick dualShock4 = new Rewired.Joystick(new System.Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f"));
                int stick = ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_STICK_VERTICAL);
                // Pushes the left stick to 0.8 on the dualShock4 joystick; one frame later the
                // type must be GAMEPAD.
                ControllerManager.Player.SetAxis(stick, 0.8f, dualShock4);
                EngineLoop.Step();

                // The pad hides the cursor, turns off mouse input on the module and shows the
                // helper, whose hint gains the PS4_O sprite for that joystick.
                Assert.Equal(ControllerManager.CONTROLLER_TYPE.GAMEPAD, ControllerManager.GetControllerType());
                Assert.False(Cursor.visible);
                Assert.False(module.allowMouseInput);
                Assert.True(windows.Helper.gameObject.activeSelf);
                Assert.Equal("<sprite name=\"PS4_O\"> Back", windows.Hint(1));

                // Releasing the stick and moving the mouse 40 pixels returns every one of those
                // settings to the mouse state.
                ControllerManager.Player.Release(stick);
                UnityEngine.Input.mousePosition += new Vector3(40f, 0f, 0f);
                EngineLoop.Step();

                Assert.Equal(ControllerManager.CONTROLLER_TYPE.MOUSE, ControllerManager.GetControllerType());
                Assert.True(Cursor.visible);
                Assert.True(module.allowMouseInput);
                Assert.False(windows.Helper.gameObject.activeSelf);
                Assert.Empty(log.Errors);
            }
            finally
            {
                GameConfig.OVERRIDE_CONTROLLER_TYPE = overrideType;
                // Clears I2's static parameter managers so none registered during this test remain
                // for the next.
                I2.Loc.LocalizationManager.ParamManagers.Clear();
            }
        }

        /// <summary>
        /// Each click spans two frames: one with the button down and one after it is released.
        /// </summary>
        static void Click(KeyCode button)
        {
            UnityEngine.Input.Press(button);
            EngineLoop.Step();
            UnityEngine.Input.Release(button);
            EngineLoop.Step();
        }
    }
}
