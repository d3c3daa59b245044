/*
 * Drives the static context system with test contexts that each hold one behaviour. That behaviour
 * logs its enable, disable and removal calls into a shared static list. The tests check the exact
 * order of those calls as contexts are set on sub indexes, layered, reset and removed. Because the
 * system and the log outlive each test instance, the constructor reloads the system and empties
 * the log. TakeCalls then drains the log, so each assertion sees only the calls made since the
 * previous one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZenveVik.GameSystems.Contexts;

namespace Game.Tests
{
    /// <summary>
    /// The context stack as the screens drive it. No game context with behaviours builds yet, so the
    /// contexts here are made like the game's own (a GameContext with its SetupBehaviours) around a
    /// behaviour that writes down what it is told.
    /// </summary>
    public class GameContextTests : EngineTest
    {
        static readonly List<string> calls = new List<string>();

        class RecordingBehaviour : GameContextBehaviour
        {
            readonly string owner;

            public RecordingBehaviour(string owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Entries read like "screen on MAIN" (owner, verb, then the index enum name), so the
            /// tests can compare exact string arrays.
            /// </summary>
            public override void Enable(GameContextSystem.INDEX index) { calls.Add(owner + " on " + index); }
            public override void Disable(GameContextSystem.INDEX index) { calls.Add(owner + " off " + index); }
            public override void RemoveLayer() { calls.Add(owner + " removed"); }
        }

        class ScreenContext : GameContext<ScreenContext>
        {
            /// <summary>
            /// One recording behaviour per context means each logged line maps to exactly one
            /// context.
            /// </summary>
            protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
            {
                yield return new RecordingBehaviour("screen");
            }
        }

        class WindowContext : GameContext<WindowContext>
        {
            protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
            {
                yield return new RecordingBehaviour("window");
            }
        }

        class SkillContext : GameContext<SkillContext>
        {
            protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
            {
                yield return new RecordingBehaviour("skill");
            }
        }

        public GameContextTests()
        {
            // The game loads the contexts once at start (ConfigLibrary.Initialize).
            GameContextSystem.Load();
            calls.Clear();
        }

        List<string> TakeCalls()
        {
            // Copies before clearing, because the returned list is compared after calls has been
            // emptied.
            List<string> taken = new List<string>(calls);
            calls.Clear();
            return taken;
        }

        [Fact]
        public void SubIndexHoldsItsOwnContextAndNoneEndsIt()
        {
            GameContextSystem.SetContext(ScreenContext.Instance);
            GameContextSystem.SetContext(SkillContext.Instance, GameContextSystem.INDEX.SUB1);
            Assert.Equal(new[] { "screen on MAIN", "skill on SUB1" }, TakeCalls());
            Assert.True(GameContextSystem.HasContext(SkillContext.Instance));

            // Setting the none context on SUB1 disables only the skill context there; the screen
            // on MAIN stays in place.
            GameContextSystem.SetContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1);

            Assert.Equal(new[] { "skill off SUB1" }, TakeCalls());
            Assert.True(GameContextSystem.HasContext(ScreenContext.Instance));
            Assert.False(GameContextSystem.HasContext(SkillContext.Instance));
        }

        [Fact]
        public void ResetDisablesTheActiveContextAndEmptiesTheStack()
        {
            int updates = 0;
            System.Action onUpdate = () => updates++;
            GameContextSystem.SetContext(ScreenContext.Instance);
            GameContextSystem.AddLayer(WindowContext.Instance);
            // Setup calls are cleared, and the handler is attached after setup, so the log and the
            // counter only reflect the reset.
            calls.Clear();
            GameContextSystem.OnUpdateContext += onUpdate;

            GameContextSystem.ResetContexts();
            GameContextSystem.OnUpdateContext -= onUpdate;

            // Only the active top layer gets a disable call before removal; the covered screen is
            // removed without one, and the update event fires once.
            Assert.Equal(new[] { "window off MAIN", "window removed", "screen removed" }, TakeCalls());
            Assert.Equal(1, updates);
            Assert.False(GameContextSystem.HasContext(ScreenContext.Instance, 0));
            GameContextSystem.SetContext(WindowContext.Instance);
            Assert.True(GameContextSystem.HasContext(WindowContext.Instance, 0));
        }

        [Fact]
        public void FirstLayerContextSetUnderAWindowWaitsForIt()
        {
            GameContextSystem.SetContext(ScreenContext.Instance);
            GameContextSystem.AddLayer(WindowContext.Instance);
            calls.Clear();

            // While a window is layered over the screen, the first-layer context is held back:
            // nothing is enabled, and HasContext with -1 reports it absent.
            GameContextSystem.SetFirstLayerContext(SkillContext.Instance);
            Assert.Empty(TakeCalls());
            Assert.False(GameContextSystem.HasContext(SkillContext.Instance, -1));

            GameContextSystem.RemoveLayer(WindowContext.Instance);
            // Removing the window enables the pending context on MAIN, after the window's own
            // disable and removal.
            Assert.Equal(new[] { "window off MAIN", "window removed", "skill on MAIN" }, TakeCalls());
            Assert.True(GameContextSystem.HasContext(SkillContext.Instance, -1));
        }

        [Fact]
        public void CoveredLayerIsOnlyRemovedWithTheLayersAboveIt()
        {
            GameContextSystem.SetContext(ScreenContext.Instance);
            GameContextSystem.AddLayer(WindowContext.Instance);
            GameContextSystem.AddLayer(SkillContext.Instance);
            calls.Clear();

            // Without the second argument, removing a layer that is not on top does nothing.
            GameContextSystem.RemoveLayer(WindowContext.Instance);
            Assert.Empty(TakeCalls());

            GameContextSystem.RemoveLayer(WindowContext.Instance, true);
            // With true, the layers above it are torn down from the top first, then the window,
            // and the screen below is enabled again.
            Assert.Equal(new[] { "skill off MAIN", "skill removed", "window removed", "screen on MAIN" }, TakeCalls());
            Assert.True(GameContextSystem.HasContext(ScreenContext.Instance));
        }
    }
}
