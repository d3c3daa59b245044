/*
 * Tests a UI button put together as a scene would hold it: the button, an image effect that
 * colours the image for each state, an event component that runs a unity event per button event,
 * and a constraint that can disable it. Each test drives the button through pointer calls, submit,
 * key input or the constraint. It then checks the events recorded, in order, and the image colour
 * the resulting state produced.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenveVik.GameSystems.Ui;

namespace Game.Tests
{
    public class UiButtonTests : EngineTest
    {
        // A constraint as the game writes them: it polls its condition and refreshes the button when the answer changes.
        class OpenConstraint : UiButtonConstraint
        {
            public bool open = true;
            /// <summary>
            /// Starts equal to open, so Update stays quiet until a test changes open, and then
            /// refreshes the button once for each change.
            /// </summary>
            bool isActive = true;

            void Update()
            {
                if (isActive == open)
                    return;
                isActive = open;
                RefreshButtonState();
            }

            /// <summary>
            /// False here puts the button in the disabled state once it refreshes, as the first
            /// test checks.
            /// </summary>
            public override bool IsValid()
            {
                return open;
            }
        }

        /// <summary>
        /// Three distinct colours, so image.color shows which state's effect data was applied last.
        /// </summary>
        static readonly Color Normal = Color.white;
        static readonly Color Hover = Color.yellow;
        static readonly Color Disabled = Color.gray;

        /// <summary>
        /// The events that ran, in order, each recorded by the listener built in Entry.
        /// </summary>
        readonly List<UiButton.EVENT> fired = new List<UiButton.EVENT>();
        GameObject go;
        UiButton button;
        Image image;
        OpenConstraint constraint;

        // The button as a scene holds it: the button, its image effect, an event component and a constraint.
        public UiButtonTests()
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
            go = new GameObject("Button");
            // Kept inactive while components are added and wired, so their Awake and OnEnable run
            // only after activation, with every field already set.
            go.SetActive(false);
            button = go.AddComponent<UiButton>();
            image = go.AddComponent<Image>();
            go.AddComponent<UiButtonEffectImage>()
                .Set("image", image)
                .Set("updateColor", true)
                .Set("normal", new UiButtonEffectDataImage { color = Normal })
                .Set("highlighted", new UiButtonEffectDataImage { color = Hover })
                .Set("disabled", new UiButtonEffectDataImage { color = Disabled });
            go.AddComponent<UiButtonEventUnityEvent>().Set("events", new List<UiButtonEvent<UiButtonEventDataUnityEvent>.Entry>
            {
                Entry(UiButton.EVENT.ON_POINTER_CLICK),
                Entry(UiButton.EVENT.ON_SUBMIT)
            });
            constraint = go.AddComponent<OpenConstraint>();
            go.SetActive(true);
            // One frame lets Start and the constraint's first Update run before a test begins.
            EngineLoop.Step();
        }

        UiButtonEvent<UiButtonEventDataUnityEvent>.Entry Entry(UiButton.EVENT evt)
        {
            EventTrigger.TriggerEvent unityEvent = new EventTrigger.TriggerEvent();
            // Each listener records the event it was built for, so the list shows which entries
            // fired.
            unityEvent.AddListener(data => fired.Add(evt));
            return new UiButtonEvent<UiButtonEventDataUnityEvent>.Entry { evt = evt, data = new UiButtonEventDataUnityEvent { unityEvent = unityEvent } };
        }

        // What the EventSystem does on a click: every IPointerClickHandler of the object gets it.
        void Click()
        {
            foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(new PointerEventData(EventSystem.current));
        }

        [Fact]
        public void ClickRunsEventsAndAClosedConstraintBlocksItShowingDisabled()
        {
            Click();
            Assert.Equal(new[] { UiButton.EVENT.ON_POINTER_CLICK }, fired);
            Assert.Equal(Normal, image.color);

            constraint.open = false;
            // The constraint sees the change only in its Update, so a frame must pass before the
            // click.
            EngineLoop.Step();
            Click();

            // The second click was blocked, so only the first event is in the list.
            Assert.Single(fired);
            Assert.Equal(UiButton.STATE.DISABLED, button.state);
            Assert.Equal(Disabled, image.color);
        }

        [Fact]
        public void HoverShowsHighlightAndReopenedConstraintGivesBackTheHoverState()
        {
            button.OnPointerEnter(new PointerEventData(EventSystem.current));
            Assert.Equal(Hover, image.color);

            constraint.open = false;
            EngineLoop.Step();
            // The disabled colour wins over the hover.
            Assert.Equal(Disabled, image.color);

            constraint.open = true;
            EngineLoop.Step();
            // The pointer never left, so reopening restores HIGHLIGHTED rather than the normal
            // state.
            Assert.Equal(UiButton.STATE.HIGHLIGHTED, button.state);
            Assert.Equal(Hover, image.color);

            button.OnPointerExit(new PointerEventData(EventSystem.current));
            Assert.Equal(Normal, image.color);
        }

        [Fact]
        public void OverridedDisabledStateRefusesSubmitUntilCleared()
        {
            // The override holds even though the constraint is open.
            button.SetOverridedState(UiButton.STATE.DISABLED);
            button.Submit();
            Assert.Empty(fired);
            Assert.Equal(Disabled, image.color);

            // Null clears the override, so the button's own state applies again and the submit
            // goes through.
            button.SetOverridedState(null);
            button.Submit();
            Assert.Equal(new[] { UiButton.EVENT.ON_SUBMIT }, fired);
            Assert.Equal(Normal, image.color);
        }

        [Fact]
        public void KeyboardControlSubmitsWhenItsKeyIsReleased()
        {
            // Added after the constructor's frame, and it reacts across frames, so a step follows
            // each input change.
            go.AddComponent<UiButtonKeyboardControlButton>();

            Input.Press(KeyCode.Escape);
            EngineLoop.Step();
            // Pressing alone submits nothing, because the submit comes with the release.
            Assert.Empty(fired);

            Input.Release(KeyCode.Escape);
            EngineLoop.Step();
            Assert.Equal(new[] { UiButton.EVENT.ON_SUBMIT }, fired);
        }
    }
}
