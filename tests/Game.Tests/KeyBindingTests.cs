/*
 * Exercises the key-binding rows of the settings window. The constructor builds a menu scene whose
 * settings window has rows for two actions, then opens and settles it. Each test clicks a row and
 * feeds keys through Input one frame at a time. It reads the outcome from GameConfigKeyBinding,
 * the row's Key label and its Dialog object. Every row shares the static
 * UIKeyBindingItem.aKeyIsWaiting flag, which is reset before each test.
 */
using Mechanicus.Config;
using Mechanicus.UI.Window;
using TMPro;
using UnityEngine;
using Xunit;
using static Mechanicus.Config.GameConfigKeyBinding;

namespace Game.Tests
{
    /// <summary>
    /// The key-binding rows of the settings window: a click makes a row wait for the next key.
    /// </summary>
    public class KeyBindingTests : EngineTest
    {
        readonly MenuWindowsScene scene;
        readonly UIWindowSettings window;
        readonly GameObject alreadyUsed;

        public KeyBindingTests()
        {
            scene = new MenuWindowsScene();
            // A test that ended mid-capture would otherwise leave the next one with a row already
            // listening.
            UIKeyBindingItem.aKeyIsWaiting = false;
            // Only PanCameraUp and ActionNoosphere get rows; their defaults are W and Space, as
            // the tests check.
            window = scene.AddSettings(GameAction.PanCameraUp, GameAction.ActionNoosphere);
            alreadyUsed = window.transform.Find("WindowAlreadyUse").gameObject;
            scene.Initialize();
            window.Setup(scene.Manager, () => scene.Manager.Close());
            scene.Manager.Open<UIWindowSettings>();
            scene.Settle();
        }

        /// <summary>
        /// Rows are found by the action's enum name under the TabKeyboard child.
        /// </summary>
        UIKeyBindingItem Row(GameAction action)
        {
            return window.transform.Find("TabKeyboard").Find(action.ToString()).GetComponent<UIKeyBindingItem>();
        }

        static string Label(UIKeyBindingItem row)
        {
            return row.transform.Find("Key").GetComponent<TMP_Text>().text;
        }

        static bool Waiting(UIKeyBindingItem row)
        {
            // A row is waiting for a key while its Dialog child is active.
            return row.transform.Find("Dialog").gameObject.activeSelf;
        }

        /// <summary>
        /// The key is down for one frame and released without another step, so the next Type sees
        /// it up.
        /// </summary>
        void Type(KeyCode key)
        {
            Input.Press(key);
            EngineLoop.Step();
            Input.Release(key);
        }

        [Fact]
        public void RowTakesTheNextKeyRefusesABoundOneAndRevertRestoresEveryDefault()
        {
            UIKeyBindingItem up = Row(GameAction.PanCameraUp);
            Assert.Equal("W", Label(up));

            // Clicking opens the row's dialog; the next accepted key becomes its binding.
            up.OnPointerClick();
            Assert.True(Waiting(up));
            Type(KeyCode.F5);

            Assert.Equal(KeyCode.F5, GameConfigKeyBinding.Get(GameAction.PanCameraUp));
            Assert.Equal("F5", Label(up));
            Assert.False(Waiting(up));

            up.OnPointerClick();
            // D is refused as a key already bound: PanCameraUp stays F5, the already-used window
            // shows and no row keeps waiting.
            Type(KeyCode.D);

            Assert.Equal(KeyCode.F5, GameConfigKeyBinding.Get(GameAction.PanCameraUp));
            Assert.True(alreadyUsed.activeSelf);
            Assert.False(Waiting(up));
            Assert.False(UIKeyBindingItem.aKeyIsWaiting);
            window.BtnCloseKeybindingAlreadyUse();
            Assert.False(alreadyUsed.activeSelf);
            UIKeyBindingItem noosphere = Row(GameAction.ActionNoosphere);
            noosphere.OnPointerClick();
            Type(KeyCode.F8);
            Assert.Equal("F8", Label(noosphere));

            // Revert restores every default, W and Space here, and refreshes both labels.
            window.BtnRevertKeybeindingToDefault();

            Assert.Equal(KeyCode.W, GameConfigKeyBinding.Get(GameAction.PanCameraUp));
            Assert.Equal(KeyCode.Space, GameConfigKeyBinding.Get(GameAction.ActionNoosphere));
            Assert.Equal("W", Label(up));
            Assert.Equal("Space", Label(noosphere));
        }

        [Fact]
        public void EscapeAndMouseButtonsAreSkippedAndOnlyTheClickedRowListens()
        {
            UIKeyBindingItem up = Row(GameAction.PanCameraUp);
            up.OnPointerClick();

            // Escape and Mouse0 are skipped while capturing, so the row still waits and F6 then
            // binds; the other row keeps Space, so only the clicked row listened.
            Type(KeyCode.Escape);
            Type(KeyCode.Mouse0);
            Assert.True(Waiting(up));
            Type(KeyCode.F6);

            Assert.Equal(KeyCode.F6, GameConfigKeyBinding.Get(GameAction.PanCameraUp));
            Assert.Equal(KeyCode.Space, GameConfigKeyBinding.Get(GameAction.ActionNoosphere));
            Assert.Equal("Space", Label(Row(GameAction.ActionNoosphere)));
        }

        [Fact]
        public void ClosingTheWindowWhileARowWaitsCancelsTheCapture()
        {
            UIKeyBindingItem up = Row(GameAction.PanCameraUp);
            up.OnPointerClick();
            // Closing mid-capture clears the static waiting flag.
            window.BtnClose();
            scene.Settle();
            Assert.False(UIKeyBindingItem.aKeyIsWaiting);

            scene.Manager.Open<UIWindowSettings>();
            scene.Settle();
            // After reopening, F7 reaches no row: the dialog stays shut and the binding is still
            // W.
            Type(KeyCode.F7);

            Assert.False(Waiting(up));
            Assert.Equal(KeyCode.W, GameConfigKeyBinding.Get(GameAction.PanCameraUp));
        }
    }
}
