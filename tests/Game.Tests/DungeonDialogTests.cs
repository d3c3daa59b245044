/*
 * Builds an exploration scene with only the event panel, a camera rig, an EventSystem and a small
 * localization table. Each test wires a door event as plain objects: a start dialog with two
 * choices, where one leads to an "opened" dialog and the other is blocked by a failing check. It
 * then starts the event's dialog task. The tests drive the panel by mouse clicks or number keys,
 * then check which dialog the event has reached and that nothing was logged as an error.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using I2.Loc;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;

namespace Game.Tests
{
    /// <summary>
    /// The event panel of the exploration as the event's dialog task drives it: the panel shows the
    /// dialog's text and choices, and the player's click on a choice runs the choice's actions.
    /// </summary>
    public class DungeonDialogTests : EngineTest, System.IDisposable
    {
        /// <summary>
        /// The check of an action whose condition is not met (a door that needs what the squad
        /// lacks): its choice is listed but cannot be taken.
        /// </summary>
        class CheckFails : Task, ITaskDialogActionCanExecute, ITaskInstant
        {
            public void SetINodeDungeonEvent(INodeDungeonEvent nodeDungeonEvent) { }
            /// <summary>
            /// This always-false answer is what makes the choice show as unavailable, both in grey
            /// and when picked.
            /// </summary>
            public bool CanExecute() { return false; }
            public override IEnumerator Execute() { yield break; }
        }

        /// <summary>
        /// Points to the same dialog as the working choice, so only its failing check keeps the
        /// event where it is.
        /// </summary>
        class ActionOutOfReach : DungeonEventDialogActionChangeDialog
        {
            public override ITaskDialogActionCanExecute GetTaskCanExecute() { return new CheckFails(); }
        }

        /// <summary>
        /// Collects what is logged during the test; each test ends by asserting that no errors were
        /// logged.
        /// </summary>
        readonly LogWatch log = new LogWatch();
        readonly UIExploEvent panel;

        public DungeonDialogTests()
        {
            GameContextSystem.Load();
            SaveManager.New();
            // Each row gives a key used by the dialogs below and its English text, so the panel
            // shows readable strings that the asserts can compare.
            LocalizationManager.LoadSource(
                "Key,Type,Desc,English\n" +
                "Event/Start,Text,,A sealed door bars the corridor.\n" +
                "Event/Force,Text,,Force the door\n" +
                "Event/Cut,Text,,Cut through with the plasma cutter\n" +
                "Event/Opened,Text,,The door gives way.\n");
            LocalizationManager.CurrentLanguage = "English";
            // Creates the EventSystem that Click reads through EventSystem.current when it builds
            // its pointer event.
            new GameObject("EventSystem").AddComponent<EventSystem>();
            DungeonUiScene.CameraRig(Vector3.zero);

            GameObject ui = DungeonUiScene.UiRoot();
            panel = DungeonUiScene.Element<UIExploEvent>(ui, p => p
                .Set("prefabEventActionText", DungeonUiScene.Prefab<UIExploEventActionText>())
                .Set("prefabEventActionGlyph", DungeonUiScene.Prefab<UIExploEventActionGlyph>())
                .Set("prefabReward", DungeonUiScene.Prefab<UIReward>()));
            DungeonUiScene.UiManager(ui);
        }

        void System.IDisposable.Dispose()
        {
            log.Dispose();
            // Puts back the game's own localization from streaming assets, so later tests do not
            // see the four test strings.
            LocalizationManager.LoadSource(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "I2Languages.csv")));
            Dispose();
        }

        [Fact]
        public void PanelShowsTheDialogWithItsChoicesAndAClickRunsTheChosenAction()
        {
            DungeonEventDialog opened = Dialog(DungeonEventDialog.ID.A, "Event/Opened");
            DungeonEventDialog start = Dialog(DungeonEventDialog.ID.START, "Event/Start",
                Choice("Event/Force", new DungeonEventDialogActionChangeDialog { id = DungeonEventDialog.ID.A }),
                Choice("Event/Cut", new ActionOutOfReach { id = DungeonEventDialog.ID.A }));
            INodeDungeonEvent door = Event(start, opened);

            BlackboxManager.StartCleanTask(new TaskExploEventDialog(door, true, true, true));
            EngineLoop.Run(5);

            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal("A sealed door bars the corridor.", Text(panel, "txtDescription"));
            List<UIExploEventActionText> choices = panel.GetActions().Cast<UIExploEventActionText>().ToList();
            // The texts are sorted before comparing because this assert does not check the order
            // the panel shows them in.
            Assert.Equal(new[] { "Cut through with the plasma cutter", "Force the door" }, choices.Select(c => c.choiceText.text).OrderBy(t => t));
            UIExploEventActionText force = choices.Single(c => c.choiceText.text == "Force the door");
            UIExploEventActionText cut = choices.Single(c => c.choiceText.text != "Force the door");
            // Grey marks the choice whose check fails.
            Assert.Equal(Color.gray, cut.choiceText.color);
            // While the panel is open, its own input context must be among the active ones.
            Assert.Contains(InputManager.GetContext<InputContextExploEvent>(), InputManager.GetAllContexts());

            // The choice out of reach does nothing; the other one moves the event on.
            Click(cut);
            EngineLoop.Run(60);
            // After 60 frames the blocked choice has still not changed the event's dialog.
            Assert.Same(start, door.EventDialog);

            Click(force);
            // RunUntil returns false if the dialog has not changed within 120 frames, which fails
            // the assert.
            Assert.True(EngineLoop.RunUntil(() => ReferenceEquals(door.EventDialog, opened), 120));
            EngineLoop.Run(5);
            Assert.Equal("The door gives way.", Text(panel, "txtDescription"));
            Assert.Empty(log.Errors);
        }

        [Fact]
        public void NumberKeysPickTheChoicesInTheOrderShownButNotOneOutOfReach()
        {
            DungeonEventDialog opened = Dialog(DungeonEventDialog.ID.A, "Event/Opened");
            DungeonEventDialog start = Dialog(DungeonEventDialog.ID.START, "Event/Start",
                Choice("Event/Force", new DungeonEventDialogActionChangeDialog { id = DungeonEventDialog.ID.A }),
                Choice("Event/Cut", new ActionOutOfReach { id = DungeonEventDialog.ID.A }));
            INodeDungeonEvent door = Event(start, opened);
            BlackboxManager.StartCleanTask(new TaskExploEventDialog(door, true, true));
            EngineLoop.Run(5);
            List<UIExploEventAction> shown = panel.GetActions();
            // The key is Alpha1 plus the choice's place on the panel; if the blocked choice is
            // shown first, it gets Alpha1 and the open one gets Alpha2.
            KeyCode Key(bool active) => KeyCode.Alpha1 + shown.FindIndex(a => a.GetInfo().isActive == active);

            Press(Key(false));
            EngineLoop.Run(10);
            Assert.Same(start, door.EventDialog);

            Press(Key(true));
            Assert.True(EngineLoop.RunUntil(() => ReferenceEquals(door.EventDialog, opened), 30));
            Assert.Empty(log.Errors);
        }

        static void Press(KeyCode key)
        {
            // The key is held for one frame and released on the next, so the press and the release
            // each fall in a frame of their own.
            UnityEngine.Input.Press(key);
            EngineLoop.Step();
            UnityEngine.Input.Release(key);
            EngineLoop.Step();
        }

        static DungeonEventDialog Dialog(DungeonEventDialog.ID id, string text, params DungeonEventDialogChoice[] choices)
        {
            // Each dialog asset carries its own unique id.
            DungeonEventDialog dialog = new DungeonEventDialog
            {
                id = id,
                descriptions = new List<DungeonEventDialogDescription> { new DungeonEventDialogDescription { description = text } },
                choices = choices.ToList()
            };
            // A fresh Guid gives each dialog a unique id, even when two dialogs share an ID value.
            dialog.SetGuid(System.Guid.NewGuid());
            return dialog;
        }

        static DungeonEventDialogChoice Choice(string name, params DungeonEventDialogAction[] actions)
        {
            return new DungeonEventDialogChoice { choiceName = name, actions = actions.ToList() };
        }

        static INodeDungeonEvent Event(DungeonEventDialog start, params DungeonEventDialog[] dialogs)
        {
            // Builds the event data, then wraps it in a node so the task reads and updates the
            // current dialog through INodeDungeonEvent.
            DungeonEvent dungeonEvent = ScriptableObject.CreateInstance<DungeonEvent>();
            dungeonEvent.type = DungeonEvent.TYPE.GENERIC;
            dungeonEvent.illustration = new Sprite();
            dungeonEvent.startDialog = start;
            dungeonEvent.dialogs = dialogs.ToList();
            INodeDungeonEvent node = new DungeonEventSimple();
            node.Setup(dungeonEvent, null, Vector2.zero);
            return node;
        }

        static string Text(UIExploEvent ui, string field)
        {
            return MenuText(ui, field).text;
        }

        static TextMeshProUGUI MenuText(object target, string field)
        {
            // Reads a private instance field by name; if no such field exists, GetField returns
            // null and the GetValue call throws.
            return (TextMeshProUGUI) target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// What the EventSystem does on a left click over the choice.
        /// </summary>
        static void Click(Component control)
        {
            // Calls every click handler on the control directly with a left-button event, skipping
            // the raycast, so nothing else on screen can catch the click.
            foreach (IPointerClickHandler handler in control.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left });
        }
    }
}
