using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// One change of the game, added by a task: its game effects change the state at once
    /// (ManageGameEffects), and the steps that show it are queued on the timeline (ManageSteps).
    /// Params given to the action, such as the step layer, are used by its steps.
    /// </summary>
    public abstract class Action
    {
        private Dictionary<BlackboxConfig.PARAMS, object> customParams = new Dictionary<BlackboxConfig.PARAMS, object>();

        private bool instant;

        protected Action() { }

        public abstract void ManageGameEffects();

        public abstract void ManageSteps();

        public Action AddParam(BlackboxConfig.PARAMS name, object param)
        {
            customParams.Add(name, param);
            return this;
        }

        /// <summary>
        /// The steps of an instant action do not hold their layer: each ends on its first frame,
        /// while what it started (a tween, a sound) goes on by itself.
        /// </summary>
        public Action SetInstant()
        {
            instant = true;
            return this;
        }

        public Dictionary<BlackboxConfig.PARAMS, object> GetCustomParams()
        {
            return customParams;
        }

        protected T GetParam<T>(BlackboxConfig.PARAMS name)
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

        protected void Apply(GameEffect gameEffect)
        {
            gameEffect.Apply();
        }

        /// <summary>
        /// Without a layer or sub-layer, the ones given to the action as params are used (the
        /// default ones when none was given).
        /// </summary>
        protected void AppendStep(IStep step, TimelineConfig.LAYER? layer = null, TimelineConfig.SUB_LAYER? subLayer = null)
        {
            if (!layer.HasValue)
                layer = GetParam<TimelineConfig.LAYER>(BlackboxConfig.PARAMS.STEP_LAYER);
            if (!subLayer.HasValue)
                subLayer = GetParam<TimelineConfig.SUB_LAYER>(BlackboxConfig.PARAMS.STEP_SUB_LAYER);

            Step instantStep = step as Step;
            if (instant && instantStep != null)
                instantStep.SetInstant();

            BlackboxManager.timeline.Append(step, layer.Value, subLayer.Value);
        }
    }
}
