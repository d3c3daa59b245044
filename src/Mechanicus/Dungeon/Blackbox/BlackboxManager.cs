using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Blackbox
{
    /// <summary>
    /// Runs the game logic. Tasks are executed inside blackbox routines (coroutines owned by the
    /// manager): a task changes the game at once through its actions and game effects, and queues
    /// the steps that show it on the timeline, which plays them over the next frames.
    ///
    /// Kinds of tasks:
    /// - a sub task (ITaskSub) lives beside the current task and is grouped by type, so its group
    ///   can be activated, deactivated or looked up; a single sub task replaces the others of its
    ///   type;
    /// - any other task becomes the current task when it runs, unless it is instant
    ///   (ITaskInstant): the active task before it is deactivated and the sub tasks are dropped.
    ///   An active task (ITaskActive) is activated once initialized and stays active after its
    ///   Execute ends, until another task takes its place;
    /// - a restricted task (ITaskRestricted) only runs when it can; a factory (ITaskFactory) runs
    ///   the task it builds instead.
    /// The camera task is a sub task of its own: it is kept when the current task changes.
    /// </summary>
    public static class BlackboxManager
    {
        //------------------------------------------------------------------------------------------
        // Nested types
        //------------------------------------------------------------------------------------------

        private sealed class SubTaskEntry
        {
            public ITaskSub task;
            public bool active;
        }

        /// <summary>
        /// Object of the scene that owns the blackbox routines and plays the timeline each frame.
        /// </summary>
        private sealed class Runner : MonoBehaviour
        {
            private void Update()
            {
                BlackboxManager.Update(Time.deltaTime);
            }
        }

        //------------------------------------------------------------------------------------------
        // Fields
        //------------------------------------------------------------------------------------------

        private static readonly Timeline timelineInstance = new Timeline();
        private static readonly List<SubTaskEntry> subTasks = new List<SubTaskEntry>();

        private static Runner runner;
        private static bool runnerCreated;

        private static SubTaskEntry cameraEntry;
        private static ITask currentTask;
        private static ITaskActive activeTask;

        //------------------------------------------------------------------------------------------
        // Properties
        //------------------------------------------------------------------------------------------

        public static Timeline timeline
        {
            get
            {
                EnsureRunner();
                return timelineInstance;
            }
        }

        /// <summary>
        /// Camera control of the current scene; null until SetCamera gives it a camera.
        /// </summary>
        public static TaskCameraControl cameraTask
        {
            get { return cameraEntry == null ? null : cameraEntry.task as TaskCameraControl; }
        }

        //------------------------------------------------------------------------------------------
        // Tasks
        //------------------------------------------------------------------------------------------

        /// <summary>
        /// Runs the task; yield it from a blackbox routine to wait for its end. The creator is
        /// recorded on the task for debugging.
        /// </summary>
        public static IEnumerator Execute(ITask task, object creator)
        {
            if (task == null)
            {
                yield break;
            }

            EnsureRunner();

            if (creator != null)
            {
                task.CreateBy(creator);
            }

            if (task is ITaskFactory factory)
            {
                yield return factory.Execute(factory.GetTask());
                yield break;
            }

            if (task is ITaskRestricted restricted && !restricted.CanExecute())
            {
                yield break;
            }

            if (task is ITaskSub subTask)
            {
                SubTaskEntry entry = AddSubTask(subTask);

                if (task is ITaskInitializable subInitializable)
                {
                    yield return subInitializable.Initialize();
                }

                // The sub task may have been dropped while it was initialized.
                if (IsRegistered(entry) && !entry.active)
                {
                    entry.active = true;
                    subTask.Activate();
                }

                yield return task.Execute();
                yield break;
            }

            bool instant = task is ITaskInstant;
            if (!instant)
            {
                SetCurrentTask(task);
            }

            if (task is ITaskInitializable initializable)
            {
                yield return initializable.Initialize();
            }

            // Another task may have taken over while this one was initialized.
            if (!instant && task is ITaskActive active && currentTask == task && activeTask != active)
            {
                activeTask = active;
                active.Activate();
            }

            yield return task.Execute();
        }

        /// <summary>
        /// Starts a routine beside the ones running; it runs at once up to its first wait.
        /// </summary>
        public static void StartBlackboxRoutine(IEnumerator blackboxRoutine)
        {
            if (blackboxRoutine == null)
            {
                return;
            }

            EnsureRunner();
            runner.StartCoroutine(blackboxRoutine);
        }

        /// <summary>
        /// Stops every blackbox routine and drops the sub tasks (the camera task is kept). A
        /// routine that calls this goes on until its next wait. The current task stays active
        /// until another one takes its place, and the timeline keeps playing its steps.
        /// </summary>
        public static void ClearBlackboxRoutine()
        {
            // The runner is checked first: the sub tasks of a torn-down world are dropped with it,
            // not deactivated against the world that replaced it.
            EnsureRunner();
            runner.StopAllCoroutines();
            ClearSubTasks();
        }

        /// <summary>
        /// Stops everything running, deactivates the current task, then starts the task in a new
        /// routine. Steps already queued still play.
        /// </summary>
        public static void StartCleanTask(ITask task)
        {
            ClearBlackboxRoutine();
            DeactivateActiveTask();
            currentTask = null;

            StartBlackboxRoutine(Execute(task, null));
        }

        //------------------------------------------------------------------------------------------
        // Sub tasks
        //------------------------------------------------------------------------------------------

        /// <summary>
        /// First sub task of type T, active or not when includeInactive is set.
        /// </summary>
        public static T GetSubTask<T>(bool includeInactive = true) where T : class
        {
            foreach (SubTaskEntry entry in GetEntries())
            {
                if ((includeInactive || entry.active) && entry.task is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// First sub task of the given class (or a class deriving from it).
        /// </summary>
        public static ITaskSub GetSubTask(Type type, bool includeInactive = true)
        {
            if (type == null)
            {
                return null;
            }

            foreach (SubTaskEntry entry in GetEntries())
            {
                if ((includeInactive || entry.active) && type.IsInstanceOfType(entry.task))
                {
                    return entry.task;
                }
            }
            return null;
        }

        /// <summary>
        /// Every sub task of the group, active or not, in the order they started.
        /// </summary>
        public static List<ITaskSub> GetSubTasks(TaskConfig.SUBTASK_TYPE type)
        {
            List<ITaskSub> result = new List<ITaskSub>();
            foreach (SubTaskEntry entry in GetEntries())
            {
                if (entry.task.GetSubTaskType() == type)
                {
                    result.Add(entry.task);
                }
            }
            return result;
        }

        /// <summary>
        /// Activates every inactive sub task of the group.
        /// </summary>
        public static void Activate(TaskConfig.SUBTASK_TYPE type)
        {
            foreach (SubTaskEntry entry in GetEntries())
            {
                if (!entry.active && entry.task.GetSubTaskType() == type && IsRegistered(entry))
                {
                    entry.active = true;
                    entry.task.Activate();
                }
            }
        }

        /// <summary>
        /// Deactivates every active sub task of the group; they stay listed and can be activated
        /// again.
        /// </summary>
        public static void Deactivate(TaskConfig.SUBTASK_TYPE type)
        {
            foreach (SubTaskEntry entry in GetEntries())
            {
                if (entry.active && entry.task.GetSubTaskType() == type)
                {
                    entry.active = false;
                    entry.task.Deactivate();
                }
            }
        }

        //------------------------------------------------------------------------------------------
        // Camera
        //------------------------------------------------------------------------------------------

        /// <summary>
        /// Gives the camera task a new camera; the task before is deactivated. The new task
        /// starts inactive (see ActiveCamera); a null camera leaves no camera task.
        /// </summary>
        public static void SetCamera(CameraContainer camera)
        {
            // The runner is checked first: finding it gone drops the state of the torn-down world,
            // which must not take the camera given here with it.
            EnsureRunner();

            SubTaskEntry previous = cameraEntry;
            cameraEntry = null;
            if (previous != null && previous.active)
            {
                previous.active = false;
                previous.task.Deactivate();
            }

            if (camera != null)
            {
                cameraEntry = new SubTaskEntry { task = new TaskCameraControl(camera) };
            }
        }

        public static void ActiveCamera()
        {
            if (cameraEntry != null && !cameraEntry.active)
            {
                cameraEntry.active = true;
                cameraEntry.task.Activate();
            }
        }

        public static void DeactiveCamera()
        {
            if (cameraEntry != null && cameraEntry.active)
            {
                cameraEntry.active = false;
                cameraEntry.task.Deactivate();
            }
        }

        //------------------------------------------------------------------------------------------
        // Internal
        //------------------------------------------------------------------------------------------

        private static void Update(float deltaTime)
        {
            timelineInstance.Update(deltaTime);
        }

        private static void SetCurrentTask(ITask task)
        {
            currentTask = task;

            if (activeTask != null && activeTask != task)
            {
                DeactivateActiveTask();
            }
            ClearSubTasks();
        }

        private static void DeactivateActiveTask()
        {
            ITaskActive previous = activeTask;
            activeTask = null;
            if (previous != null)
            {
                previous.Deactivate();
            }
        }

        /// <summary>
        /// A single sub task first drops the sub tasks of its type; a sub task already listed is
        /// not listed twice. A camera sub task takes the place of the camera task.
        /// </summary>
        private static SubTaskEntry AddSubTask(ITaskSub task)
        {
            foreach (SubTaskEntry entry in GetEntries())
            {
                if (entry.task == task)
                {
                    return entry;
                }
            }

            TaskConfig.SUBTASK_TYPE type = task.GetSubTaskType();
            SubTaskEntry added = new SubTaskEntry { task = task };

            if (type == TaskConfig.SUBTASK_TYPE.CAMERA && task is ITaskSubSingle)
            {
                SubTaskEntry previous = cameraEntry;
                cameraEntry = added;
                if (previous != null && previous.active)
                {
                    previous.active = false;
                    previous.task.Deactivate();
                }
                return added;
            }

            if (task is ITaskSubSingle)
            {
                foreach (SubTaskEntry entry in subTasks.ToArray())
                {
                    if (entry.task.GetSubTaskType() == type)
                    {
                        RemoveSubTask(entry);
                    }
                }
            }

            subTasks.Add(added);
            return added;
        }

        private static void RemoveSubTask(SubTaskEntry entry)
        {
            if (!subTasks.Remove(entry))
            {
                return;
            }

            if (entry.active)
            {
                entry.active = false;
                entry.task.Deactivate();
            }
        }

        /// <summary>
        /// Drops every sub task but the camera task; the active ones are deactivated. The list is
        /// emptied first, so a sub task that deactivates a group while it is deactivated does
        /// not reach the others twice.
        /// </summary>
        private static void ClearSubTasks()
        {
            SubTaskEntry[] entries = subTasks.ToArray();
            subTasks.Clear();

            foreach (SubTaskEntry entry in entries)
            {
                if (entry.active)
                {
                    entry.active = false;
                    entry.task.Deactivate();
                }
            }
        }

        private static bool IsRegistered(SubTaskEntry entry)
        {
            return entry == cameraEntry || subTasks.Contains(entry);
        }

        /// <summary>
        /// Sub tasks then the camera task, copied so that callers may change the list.
        /// </summary>
        private static List<SubTaskEntry> GetEntries()
        {
            List<SubTaskEntry> entries = new List<SubTaskEntry>(subTasks);
            if (cameraEntry != null)
            {
                entries.Add(cameraEntry);
            }
            return entries;
        }

        /// <summary>
        /// The runner is made on first use and kept across scenes. When it is found destroyed
        /// (the whole world was torn down), the state it ran is dropped as well.
        /// </summary>
        private static void EnsureRunner()
        {
            if (runner != null)
            {
                return;
            }

            if (runnerCreated)
            {
                DropState();
            }

            GameObject runnerObject = new GameObject("BlackboxManager");
            UnityEngine.Object.DontDestroyOnLoad(runnerObject);
            runner = runnerObject.AddComponent<Runner>();
            runnerCreated = true;
        }

        private static void DropState()
        {
            subTasks.Clear();
            cameraEntry = null;
            currentTask = null;
            activeTask = null;
            timelineInstance.Clear();
        }
    }
}
