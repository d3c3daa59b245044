using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Timelines;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mechanicus.Dungeon
{
    /// <summary>
    /// Base for blackbox tasks. Custom params such as the step layer and sub-layer pass down to
    /// child tasks and actions unless the child sets its own.
    /// </summary>
    public abstract class Task : ITask
    {
        protected string creator = null;

        private Dictionary<Blackbox.BlackboxConfig.PARAMS, object> customParams = new Dictionary<Blackbox.BlackboxConfig.PARAMS, object>();

        public abstract IEnumerator Execute();

        protected Task() { }

        /// <summary>
        /// Clears all custom params, including the step layer and sub-layer.
        /// </summary>
        public virtual void Reset()
        {
            customParams = new Dictionary<Blackbox.BlackboxConfig.PARAMS, object>();
        }

        public ITask AddParam(Blackbox.BlackboxConfig.PARAMS name, object param)
        {
            // Dictionary.Add throws if the param is already set, so each param can be set only
            // once per task until Reset.
            customParams.Add(name, param);
            return this;
        }

        public ITask SetStepLayer(object param)
        {
            return AddParam(Blackbox.BlackboxConfig.PARAMS.STEP_LAYER, param);
        }

        public ITask SetStepSubLayer(object param)
        {
            return AddParam(Blackbox.BlackboxConfig.PARAMS.STEP_SUB_LAYER, param);
        }

        /// <summary>
        /// Returns default when the param is missing, null or of another type. It never throws on a
        /// type mismatch.
        /// </summary>
        protected T GetParam<T>(Blackbox.BlackboxConfig.PARAMS name)
        {
            customParams.TryGetValue(name, out var param);

            if (param == null)
            {
                return default;
            }

            try
            {
                return (T)param;
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// Copies this task's params to the child only where the child has none of its own, so the
        /// child's settings win.
        /// </summary>
        protected IEnumerator Execute(ITask task)
        {
            var iterator = Enum.GetValues(typeof(Blackbox.BlackboxConfig.PARAMS)).Cast<Blackbox.BlackboxConfig.PARAMS>();
            foreach (var param in iterator)
            {
                if (customParams.ContainsKey(param) && !task.GetCustoParams().ContainsKey(param))
                    task.AddParam(param, GetParam<object>(param));
            }

            // A factory task is not run itself. Its produced task runs through the factory's
            // Execute.
            if (task is ITaskFactory factoryTask)
            {
                yield return factoryTask.Execute(factoryTask.GetTask());
                yield break;
            }
            else
            {
                yield return Blackbox.BlackboxManager.Execute(task, this);
            }
        }

        protected void StartBlackboxRoutine(IEnumerator blackboxRoutine)
        {
            Mechanicus.Dungeon.Blackbox.BlackboxManager.StartBlackboxRoutine(blackboxRoutine);
        }

        /// <summary>
        /// Copies params to the action and resolves factories until a concrete action is found.
        /// That action's game effects are applied before its steps are built.
        /// </summary>
        protected T AddAction<T>(T action) where T : Blackbox.Actions.Action
        {
            var iterator = Enum.GetValues(typeof(Blackbox.BlackboxConfig.PARAMS)).Cast<Blackbox.BlackboxConfig.PARAMS>();
            foreach (var param in iterator)
            {
                if (customParams.ContainsKey(param) && !action.GetCustomParams().ContainsKey(param))
                    action.AddParam(param, GetParam<Timelines.TimelineConfig.LAYER>(param));
            }

            if (action is Blackbox.Actions.IActionFactory actionFactory)
            {
                var action_ = actionFactory.GetAction();
                // The result is null when the produced action is not a T.
                return AddAction<Blackbox.Actions.Action>(action_) as T;
            }
            else
            {
                action.ManageGameEffects();
                action.ManageSteps();
                return action;
            }
        }

        protected void Apply(GameEffect gameEffect)
        {
            gameEffect.Apply();
        }

        /// <summary>
        /// Without an explicit layer or sub-layer, the task's param is used. If that is missing
        /// too, the enum default is used.
        /// </summary>
        protected void AppendStep(IStep step, TimelineConfig.LAYER? layer = null, TimelineConfig.SUB_LAYER? subLayer = null)
        {
            if (!layer.HasValue)
                layer = GetParam<TimelineConfig.LAYER>(Blackbox.BlackboxConfig.PARAMS.STEP_LAYER);
            if (!subLayer.HasValue)
                subLayer = GetParam<TimelineConfig.SUB_LAYER>(Blackbox.BlackboxConfig.PARAMS.STEP_SUB_LAYER);

            Blackbox.BlackboxManager.timeline.Append(step, layer.Value, subLayer.Value);
        }

        protected void AddStepError()
        {
            UIDungeonLibrary library = AssetLibrary.Get<UIDungeonLibrary>();
            AppendStep(new StepUIPostFXShow(library.matPostFXForbidden, 0.5f, true));
        }

        public override string ToString()
        {
            return base.ToString() + " " + AddToStringInfo() + "\ncreator:" + creator;
        }

        protected virtual string AddToStringInfo()
        {
            return string.Empty;
        }

        /// <summary>
        /// Stores a description of the creator for ToString. If the creator's ToString throws, its
        /// type name is used instead.
        /// </summary>
        void ITask.CreateBy(object creator)
        {
            try
            {
                this.creator = creator.ToString();
            }
            catch (Exception)
            {
                this.creator = creator.GetType().ToString();
            }
        }

        Dictionary<Blackbox.BlackboxConfig.PARAMS, object> ITask.GetCustoParams()
        {
            return customParams;
        }
    }
}
