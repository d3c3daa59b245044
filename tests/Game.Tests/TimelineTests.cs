/*
 * Tests how blackbox tasks, actions and the timeline work together. A task queues steps on lanes
 * made of a layer and a sub-layer, the engine loop plays them frame by frame, and a task can yield
 * until the timeline is empty. Steps record what played into a shared list, often tagged with the
 * frame number, and logged exceptions are kept in a second list. Each test then checks order,
 * timing, layer routing, failure handling or which task stays active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using Xunit;
using Action = Mechanicus.Dungeon.Blackbox.Actions.Action;
using Task = Mechanicus.Dungeon.Task;

namespace Game.Tests
{
    /// <summary>
    /// The task engine as the game's tasks use it: a task run by the blackbox queues steps on the
    /// timeline, which plays them over the frames while the task waits for it.
    /// </summary>
    public class TimelineTests : EngineTest
    {
        /// <summary>
        /// Static so the nested task, action and step types and the static helpers can all write to
        /// it. The constructor clears it because xUnit builds a new class instance for each test.
        /// </summary>
        static readonly List<string> played = new List<string>();

        /// <summary>A task of the game's kind: it queues its steps, waits for them, then goes on.</summary>
        class ShowTask : Task
        {
            /// <summary>
            /// Coroutine factory that gets the task itself, so a body written inside a test can
            /// reach the wrappers below while it runs.
            /// </summary>
            readonly Func<ShowTask, IEnumerator> body;

            public ShowTask(Func<ShowTask, IEnumerator> body)
            {
                this.body = body;
            }

            public override IEnumerator Execute()
            {
                return body(this);
            }

            /// <summary>
            /// Public wrappers over the base task's members, which let a body written outside the
            /// task queue steps, run another task and add actions.
            /// </summary>
            public void Queue(IStep step, TimelineConfig.LAYER? layer = null)
            {
                AppendStep(step, layer);
            }

            public IEnumerator Run(ITask task)
            {
                return Execute(task);
            }

            public void Add(Action action)
            {
                AddAction(action);
            }
        }

        /// <summary>
        /// Its body ends at once, and Activate and Deactivate write "name on" and "name off" so the
        /// last test can see when the blackbox swaps its active task.
        /// </summary>
        class ActiveTask : ShowTask, ITaskActive
        {
            readonly string name;

            public ActiveTask(string name) : base(task => Nothing())
            {
                this.name = name;
            }

            static IEnumerator Nothing()
            {
                yield break;
            }

            void ITaskActive.Activate() { played.Add(name + " on"); }
            void ITaskActive.Deactivate() { played.Add(name + " off"); }
        }

        /// <summary>
        /// CanExecute refuses to run, so if the blackbox ran it anyway, "locked ran" would show up
        /// in played.
        /// </summary>
        class LockedTask : ShowTask, ITaskRestricted
        {
            public LockedTask() : base(task => Record("locked ran")) { }
            public bool CanExecute() { return false; }
        }

        /// <summary>An action showing its change with one step, on the layer its params give.</summary>
        class ShowAction : Action
        {
            public IStep step = new StepCallMethod(() => played.Add("action step"));
            public override void ManageGameEffects() { played.Add("action effect"); }
            /// <summary>
            /// No layer is passed here, so the lane comes from what the task hands to the action,
            /// as the layer test checks.
            /// </summary>
            public override void ManageSteps() { AppendStep(step); }
        }

        /// <summary>
        /// Throws in Start so the test can check how the timeline handles a failing step, through
        /// the exception it logs.
        /// </summary>
        class Broken : Step
        {
            public override void Start() { throw new InvalidOperationException("broken step"); }
            public override bool Update(float deltaTime) { return true; }
            public override void End() { }
        }

        /// <summary>
        /// A factory that also passes as a step. It never completes and throws if executed, so
        /// "built" can only be recorded by the timeline playing the step GetStep returns.
        /// </summary>
        class Placeholder : IStepFactory, IStep
        {
            public IStep GetStep() { return Mark("built"); }
            public void CreateBy(object creator) { }
            public object GetCreator() { return "placeholder"; }
            public bool IsCompleted() { return false; }
            public bool Execute(float deltaTime) { throw new InvalidOperationException("a placeholder never plays"); }
            public void Destroy() { }
        }

        static IEnumerator Record(string text)
        {
            played.Add(text);
            yield break;
        }

        static StepCallMethod Mark(string text)
        {
            // Tags the text with the frame it ran in, which the asserts use to check timing.
            return new StepCallMethod(() => played.Add(text + " @" + Time.frameCount));
        }

        readonly List<string> errors = new List<string>();

        public TimelineTests()
        {
            played.Clear();
            // The log event is static, so the handler is removed again in Dispose.
            Application.logMessageReceived += OnLog;
        }

        public new void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            base.Dispose();
        }

        void OnLog(string condition, string stackTrace, LogType type)
        {
            // Only exceptions are kept, and other log types are ignored.
            if (type == LogType.Exception)
            {
                errors.Add(condition);
            }
        }

        [Fact]
        public void StepsOfATaskPlayInOrderAndTheTaskResumesWhenTheTimelineIsEmpty()
        {
            // The task body runs at once up to its first yield, so "queued" is recorded before any
            // frame runs.
            BlackboxManager.StartCleanTask(new ShowTask(TwoStepsThenResume));

            Assert.Equal(new[] { "queued" }, played);
            EngineLoop.Run(3);
            // Three frames in, only the first step has played, because the wait still holds the
            // lane.
            Assert.Equal(new[] { "queued", "first @0" }, played);

            // The cap of 60 frames keeps the test from hanging if the task never resumes.
            EngineLoop.RunUntil(() => played.Count == 4, 60);

            // The wait holds its lane for 0.1 s (6 frames); the second step follows in the frame it
            // ends, and the task goes on in the frame the timeline is found empty.
            Assert.Equal(new[] { "queued", "first @0", "second @6", "resumed @6" }, played);
            Assert.True(BlackboxManager.timeline.IsEmpty());
        }

        IEnumerator TwoStepsThenResume(ShowTask task)
        {
            task.Queue(Mark("first"));
            task.Queue(new StepWait(0.1f));
            task.Queue(Mark("second"));
            played.Add("queued");
            // Hands control back to the blackbox, and the next line runs in the frame the timeline
            // is found empty, which the asserts pin to frame 6.
            yield return WaitUntilTimelineEmpty.Default;
            played.Add("resumed @" + Time.frameCount);
        }

        [Fact]
        public void LayersPlaySideBySideAndAWaitOnALayerHoldsOnlyForTheStepsQueuedBeforeIt()
        {
            Timeline timeline = BlackboxManager.timeline;
            // This wait blocks the CHARACTER_1/DEFAULT lane for 0.05 s before c1 plays.
            timeline.Append(new StepWait(0.05f), TimelineConfig.LAYER.CHARACTER_1, TimelineConfig.SUB_LAYER.DEFAULT);
            timeline.Append(Mark("c1"), TimelineConfig.LAYER.CHARACTER_1, TimelineConfig.SUB_LAYER.DEFAULT);
            timeline.Append(Mark("c2"), TimelineConfig.LAYER.CHARACTER_2, TimelineConfig.SUB_LAYER.DEFAULT);
            // A sub-layer is its own lane, so this step plays in frame 0 even though the same
            // layer's DEFAULT lane is waiting.
            timeline.Append(Mark("c1 sub"), TimelineConfig.LAYER.CHARACTER_1, TimelineConfig.SUB_LAYER.SUB_1);
            // Holds the DEFAULT lane until CHARACTER_1 has played what was queued there so far.
            timeline.Append(new StepWaitLastStepLayer(TimelineConfig.LAYER.CHARACTER_1), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            timeline.Append(Mark("after c1"), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            // Queued after the wait was made: not waited for.
            timeline.Append(new StepWait(1f), TimelineConfig.LAYER.CHARACTER_1, TimelineConfig.SUB_LAYER.DEFAULT);

            EngineLoop.Run(10);

            // c2 and the sub-layer step play at once. c1 plays when its wait ends, and the step
            // after the layer wait plays one frame later.
            Assert.Equal(new[] { "c1 sub @0", "c2 @0", "c1 @2", "after c1 @3" }, played);
            // Checked against the lane's current step count, IsPlayed is false here because the 1
            // s wait on CHARACTER_1 is still running after 10 frames, while DEFAULT has finished.
            Assert.False(timeline.IsPlayed(TimelineConfig.LAYER.CHARACTER_1, TimelineConfig.SUB_LAYER.DEFAULT, timeline.GetStepCount(TimelineConfig.LAYER.CHARACTER_1, TimelineConfig.SUB_LAYER.DEFAULT)));
            Assert.True(timeline.IsPlayed(TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT, timeline.GetStepCount(TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT)));
        }

        [Fact]
        public void AFailingStepIsDroppedAndLoggedAndAPlaceholderPlaysTheStepItBuilds()
        {
            Timeline timeline = BlackboxManager.timeline;
            timeline.Append(new Broken(), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            timeline.Append(new Placeholder(), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            timeline.Append(Mark("next"), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);

            // One frame is enough: the failing step is dropped, the placeholder is swapped for its
            // built step, and the next step plays in that same frame.
            EngineLoop.Step();

            Assert.Equal(new[] { "built @0", "next @0" }, played);
            Assert.Contains(errors, e => e.Contains("broken step"));
            Assert.True(timeline.IsEmpty());
        }

        [Fact]
        public void ClearEndsTheStepPlayingAndDropsTheOthersUnplayed()
        {
            Timeline timeline = BlackboxManager.timeline;
            // Only this step starts in the single frame below, because the second wait on the same
            // lane is queued behind it.
            timeline.Append(new StepWait(1f).SetStepEnded(() => played.Add("wait ended")), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            timeline.Append(new StepWait(1f).SetStepEnded(() => played.Add("never started")), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            timeline.Append(new StepWait(1f).SetInstant().SetStepEnded(() => played.Add("instant ended")), TimelineConfig.LAYER.CHARACTER_1, TimelineConfig.SUB_LAYER.DEFAULT);
            // The DEFAULT lane's step count is taken before clearing, to check that Clear leaves
            // that lane counting those steps as played.
            int counted = timeline.GetStepCount(TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            EngineLoop.Step();

            timeline.Clear();

            // Only started steps get their end callback, and the queued wait is dropped without
            // its callback.
            Assert.Equal(new[] { "instant ended", "wait ended" }, played);
            Assert.True(timeline.IsEmpty());
            Assert.True(timeline.IsPlayed(TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT, counted));
        }

        [Fact]
        public void ATaskHandsItsLayersToTheActionsItAdds()
        {
            ShowAction action = new ShowAction();
            ShowTask task = new ShowTask(t =>
            {
                t.Add(action);
                return Record("task done");
            });
            // The layer and sub-layer are set before the task starts, so the action it adds takes
            // them over.
            task.SetStepLayer(TimelineConfig.LAYER.CHARACTER_3);
            task.SetStepSubLayer(TimelineConfig.SUB_LAYER.SUB_2);

            BlackboxManager.StartCleanTask(task);

            // The action's effect applies as soon as the action is added, while its step is only
            // queued, and the task finishes without waiting for it.
            Assert.Equal(new[] { "action effect", "task done" }, played);
            // The action's step sits unplayed on CHARACTER_3/SUB_2, which shows it went to the
            // task's lane.
            Assert.False(BlackboxManager.timeline.IsPlayed(TimelineConfig.LAYER.CHARACTER_3, TimelineConfig.SUB_LAYER.SUB_2, BlackboxManager.timeline.GetStepCount(TimelineConfig.LAYER.CHARACTER_3, TimelineConfig.SUB_LAYER.SUB_2)));
            // The next frame plays the queued step.
            EngineLoop.Step();
            Assert.Equal("action step", played[2]);
        }

        [Fact]
        public void ANewTaskTakesTheActiveTasksPlaceButInstantAndRestrictedTasksDoNot()
        {
            ActiveTask idle = new ActiveTask("idle");
            BlackboxManager.StartBlackboxRoutine(BlackboxManager.Execute(idle, null));
            Assert.Same(idle, CurrentTask());

            // A task that refuses to run and an instant task must both leave the idle task
            // current, without deactivating it.
            BlackboxManager.StartBlackboxRoutine(BlackboxManager.Execute(new LockedTask(), null));
            BlackboxManager.StartBlackboxRoutine(BlackboxManager.Execute(new TaskObjectInitialize((GameObject) null), null));
            Assert.Same(idle, CurrentTask());

            ActiveTask other = new ActiveTask("other");
            // Starting another active task deactivates the current one before activating the new
            // one, as the recorded order shows.
            BlackboxManager.StartBlackboxRoutine(BlackboxManager.Execute(other, null));

            Assert.Equal(new[] { "idle on", "idle off", "other on" }, played);
            Assert.Same(other, CurrentTask());
        }
    }
}
