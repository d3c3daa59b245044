using System;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Base of timeline steps: Start runs on the first frame, Update every frame until it returns
    /// true, then End runs once.
    /// </summary>
    public abstract class Step : IStep
    {
        protected object creator;

        private bool started;
        private bool completed;
        private bool instant;
        private Action onStepEnded;

        public abstract void Start();

        /// <summary>
        /// True once the step is done.
        /// </summary>
        public abstract bool Update(float deltaTime);

        public abstract void End();

        /// <summary>
        /// An instant step is started and ended on its first frame, without waiting for Update, so
        /// the next step of its layer starts at once; what Start launched (a tween, a sound) keeps
        /// playing on its own.
        /// </summary>
        public Step SetInstant()
        {
            instant = true;
            return this;
        }

        /// <summary>
        /// The callback runs once, right after End, when the step has ended.
        /// </summary>
        public Step SetStepEnded(Action onStepEnded)
        {
            this.onStepEnded = onStepEnded;
            return this;
        }

        void IStep.CreateBy(object creator)
        {
            // The creator is kept as a string. If ToString throws, its type name is stored instead.
            try
            {
                this.creator = creator.ToString();
            }
            catch (Exception)
            {
                this.creator = creator.GetType().ToString();
            }
        }

        object IStep.GetCreator()
        {
            return creator;
        }

        bool IStep.IsCompleted()
        {
            return completed;
        }

        bool IStep.Execute(float deltaTime)
        {
            if (completed)
            {
                return true;
            }

            if (!started)
            {
                started = true;
                Start();
            }

            if (instant || Update(deltaTime))
            {
                completed = true;
                End();
                CallStepEnded();
            }

            return completed;
        }

        /// <summary>
        /// A started step is ended so it can release what Start took (events, tweens); a step that
        /// never started is only marked complete.
        /// </summary>
        void IStep.Destroy()
        {
            if (completed)
            {
                return;
            }

            completed = true;
            if (started)
            {
                End();
                CallStepEnded();
            }
        }

        private void CallStepEnded()
        {
            if (onStepEnded == null)
            {
                return;
            }
            Action callback = onStepEnded;
            onStepEnded = null;
            callback();
        }
    }
}
