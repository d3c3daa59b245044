// Stand-in for the behaviour-tree library's tree components (BehaviorDesigner.Runtime): Behavior and BehaviorTree run a tree of
// tasks, one tick each frame (Update) while enabled, until the root task answers Success or Failure. The tree is the
// component's RootTask, or a copy of its ExternalBehavior's tree; task fields holding named shared variables are bound to
// the tree's variables of those names when the tree is made ready.
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class Behavior : MonoBehaviour
    {
        public delegate void BehaviorHandler(Behavior behavior);

        [SerializeField] bool startWhenEnabled = true;
        [SerializeField] bool pauseWhenDisabled;
        [SerializeField] bool restartWhenComplete;
        [SerializeField] string behaviorName = "Behavior";
        [SerializeField] ExternalBehavior externalBehavior;

        Task rootTask;
        Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();
        List<Task> tasks = new List<Task>();
        bool prepared;
        bool running;
        bool paused;
        TaskStatus executionStatus = TaskStatus.Inactive;

        public event BehaviorHandler OnBehaviorStart;
        public event BehaviorHandler OnBehaviorEnd;

        /// <summary>Running while the tree ticks; Success or Failure once it has finished; Inactive before it ran or after it was stopped.</summary>
        public TaskStatus ExecutionStatus
        {
            get { return executionStatus; }
        }

        public bool IsRunning
        {
            get { return running; }
        }

        /// <summary>The root of the tree this component runs; setting it (a tree built in code) stops the tree.</summary>
        public Task RootTask
        {
            get { return rootTask; }
            set
            {
                DisableBehavior();
                externalBehavior = null;
                rootTask = value;
                prepared = false;
            }
        }

        // A copy made by Instantiate gets its own tasks and variables.
        void Awake()
        {
            Dictionary<string, SharedVariable> own = new Dictionary<string, SharedVariable>();
            foreach (KeyValuePair<string, SharedVariable> pair in variables)
                own[pair.Key] = pair.Value.Copy();
            variables = own;
            tasks = new List<Task>();
            if (rootTask != null && prepared && externalBehavior != null)
                rootTask = null;
            else if (rootTask != null)
                rootTask = TaskCopier.Copy(rootTask);
            prepared = false;
            running = false;
            paused = false;
            executionStatus = TaskStatus.Inactive;
            OnBehaviorStart = null;
            OnBehaviorEnd = null;
        }

        void OnEnable()
        {
            if (paused || startWhenEnabled)
                EnableBehavior();
        }

        void OnDisable()
        {
            DisableBehavior(pauseWhenDisabled);
        }

        void OnDestroy()
        {
            DisableBehavior();
        }

        void Update()
        {
            if (running)
                Tick();
        }

        /// <summary>Starts the tree (it ticks from the next Update on), or resumes it when it was paused.</summary>
        public void EnableBehavior()
        {
            if (running)
                return;
            if (paused)
            {
                paused = false;
                running = true;
                return;
            }
            if (!Prepare())
                return;
            running = true;
            executionStatus = TaskStatus.Running;
            OnBehaviorStart?.Invoke(this);
        }

        /// <summary>Stops the tree (its running tasks get OnEnd), or only pauses it, keeping where it was.</summary>
        public void DisableBehavior(bool pause = false)
        {
            if (!running && !paused)
                return;
            if (pause)
            {
                running = false;
                paused = true;
                return;
            }
            running = false;
            paused = false;
            if (rootTask != null)
                EndRunning(rootTask);
            executionStatus = TaskStatus.Inactive;
            OnBehaviorEnd?.Invoke(this);
        }

        /// <summary>Ticks the tree once: what the Update of a running tree does.</summary>
        public void Tick()
        {
            if (!prepared && !Prepare())
                return;
            executionStatus = TaskStatus.Running;
            TaskStatus status = Run(rootTask);
            if (status == TaskStatus.Running)
                return;
            executionStatus = status;
            foreach (Task task in tasks)
                task.OnBehaviorComplete();
            if (!restartWhenComplete)
                running = false;
            OnBehaviorEnd?.Invoke(this);
        }

        TaskStatus Run(Task task)
        {
            if (!task.started)
            {
                task.started = true;
                if (task is ParentTask starting)
                    starting.ResetChildIndex();
                task.OnStart();
            }
            TaskStatus status = task is ParentTask parent ? parent.Tick(Run) : task.OnUpdate();
            if (status != TaskStatus.Running)
            {
                task.started = false;
                task.OnEnd();
            }
            return status;
        }

        static void EndRunning(Task task)
        {
            if (task is ParentTask parent)
                foreach (Task child in parent.children)
                    if (child != null)
                        EndRunning(child);
            if (task.started)
            {
                task.started = false;
                task.OnEnd();
            }
            if (task is ParentTask done)
                done.ResetChildIndex();
        }

        // Copies the asset's tree when needed, numbers the tasks, binds their shared variables and awakes them once.
        bool Prepare()
        {
            if (prepared)
                return rootTask != null;
            if (rootTask == null && externalBehavior != null && externalBehavior.RootTask != null)
                rootTask = TaskCopier.Copy(externalBehavior.RootTask);
            if (rootTask == null)
                return false;
            tasks.Clear();
            Collect(rootTask);
            for (int i = 0; i < tasks.Count; i++)
                tasks[i].Attach(this, i);
            foreach (Task task in tasks)
                Bind(task);
            prepared = true;
            foreach (Task task in tasks)
                if (!task.awoken)
                {
                    task.awoken = true;
                    task.OnAwake();
                }
            return true;
        }

        void Collect(Task task)
        {
            if (task == null || tasks.Contains(task))
                return;
            tasks.Add(task);
            if (task is ParentTask parent)
                foreach (Task child in parent.children)
                    Collect(child);
        }

        // A field holding a named variable takes the tree's variable of that name; a name the tree lacks is added to it.
        void Bind(Task task)
        {
            foreach (FieldInfo field in TaskCopier.Fields(task.GetType(), f => typeof(SharedVariable).IsAssignableFrom(f.FieldType) && !f.IsInitOnly))
            {
                SharedVariable value = (SharedVariable) field.GetValue(task);
                if (value == null || !value.IsShared || string.IsNullOrEmpty(value.Name))
                    continue;
                if (variables.TryGetValue(value.Name, out SharedVariable shared))
                {
                    if (field.FieldType.IsInstanceOfType(shared))
                        field.SetValue(task, shared);
                    else
                        Debug.LogWarning("The variable " + value.Name + " of " + behaviorName + " is a " + shared.GetType().Name + ", not a " + field.FieldType.Name);
                }
                else
                    variables[value.Name] = value;
            }
        }
    }

    public class BehaviorTree : Behavior
    {
    }
}
