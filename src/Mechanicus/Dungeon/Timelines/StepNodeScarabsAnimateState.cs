using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using ZenveVik.Engine3D;
using ZenveVik.Utils.StateMachine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Fires an animator trigger on the scarabs of a swarm: on one scarab's model when it is
    /// given, else on every scarab still shown. When not instant, it waits until the state machine
    /// reports the end of an animation on one of those animators, or at most MAX_DURATION seconds
    /// so a missing end never holds the layer.
    /// </summary>
    public class StepNodeScarabsAnimateState : StepItem<NodeScarabs>
    {
        public const float MAX_DURATION = 5f;

        readonly NodeConfig.TRIGGER trigger;
        readonly bool instant;
        readonly GameObject scarabModel;

        readonly List<Animator> animators = new List<Animator>();
        bool isComplete;
        bool listening;
        float timer;

        public StepNodeScarabsAnimateState(NodeScarabs scarabs, NodeConfig.TRIGGER trigger, bool instant = false, GameObject scarabModel = null) : base(scarabs)
        {
            this.trigger = trigger;
            this.instant = instant;
            this.scarabModel = scarabModel;
        }

        public override void Start()
        {
            isComplete = false;
            timer = 0f;
            animators.Clear();

            foreach (NodeRenderer3DModel model in GetModels())
            {
                if (model == null)
                {
                    continue;
                }
                model.ActivateAnimator();
                Animator animator = model.Animator;
                if (animator == null)
                {
                    continue;
                }
                animator.SetTrigger(trigger.ToString());
                animators.Add(animator);
            }

            // Without an animator no end event can arrive.
            if (animators.Count == 0)
            {
                isComplete = true;
                return;
            }

            if (!instant)
            {
                StateMachineEvent.OnEnd += OnEnd;
                listening = true;
            }
        }

        public override bool Update(float deltaTime)
        {
            if (instant || isComplete)
            {
                return true;
            }

            timer += deltaTime;
            return timer >= MAX_DURATION;
        }

        public override void End()
        {
            if (listening)
            {
                StateMachineEvent.OnEnd -= OnEnd;
                listening = false;
            }
        }

        List<NodeRenderer3DModel> GetModels()
        {
            List<NodeRenderer3DModel> models = new List<NodeRenderer3DModel>();
            if (scarabModel != null)
            {
                models.AddRange(scarabModel.GetComponentsInChildren<NodeRenderer3DModel>(true));
                return models;
            }

            if (item == null)
            {
                return models;
            }

            int count = item.GetScarabsCount();
            for (int i = 0; i < count; i++)
            {
                GameObject model = item.GetScarabModel(i);
                if (model != null)
                {
                    models.AddRange(model.GetComponentsInChildren<NodeRenderer3DModel>(true));
                }
            }
            return models;
        }

        /// <summary>
        /// The event is global, so only the animators of this step's scarabs complete it.
        /// </summary>
        void OnEnd(Animator animator)
        {
            if (animators.Contains(animator))
            {
                isComplete = true;
            }
        }

        public override string ToString()
        {
            return base.ToString() + " trigger: " + trigger;
        }
    }
}
