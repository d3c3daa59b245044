using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;
using Action = Mechanicus.Dungeon.Blackbox.Actions.Action;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// Objective of a battle, listed by the layout of the battle room. Its progress lives in Data,
    /// which the battle save keeps. The objective in play shows its hints while the player holds
    /// the control, through the actions of GetCurrentActiveAction and GetCurrentDeactiveAction.
    /// </summary>
    [Serializable]
    public class ObjectiveBattle : Objective
    {
        /// <summary>
        /// Shows or hides the hints of an objective; does nothing without objective.
        /// </summary>
        public class ActionObjectiveBattle : Action
        {
            private readonly ObjectiveBattle objective;
            private readonly bool active;

            public ActionObjectiveBattle(ObjectiveBattle objective, bool active)
            {
                this.objective = objective;
                this.active = active;
            }

            public override void ManageGameEffects()
            {
            }

            public override void ManageSteps()
            {
                if (this.objective == null)
                {
                    return;
                }

                IEnumerable<IStep> steps = this.active ? this.objective.GetActiveSteps() : this.objective.GetDeactiveSteps();
                foreach (IStep step in steps)
                {
                    AppendStep(step);
                }
            }
        }

        [NonSerialized]
        private ObjectiveBattleData data;

        /// <summary>
        /// The progress of the objective, created on first read.
        /// </summary>
        public ObjectiveBattleData Data
        {
            get
            {
                if (this.data == null)
                {
                    this.data = new ObjectiveBattleData(GetGuid());
                }
                return this.data;
            }
            set
            {
                this.data = value;
                if (this.data != null)
                {
                    this.data.battleObjectiveGuid = GetGuid();
                }
            }
        }

        public STATE GetState()
        {
            return Data.state;
        }

        public void SetState(STATE state)
        {
            Data.state = state;
        }

        /// <summary>
        /// Starts the objective over.
        /// </summary>
        public void ResetData()
        {
            this.data = new ObjectiveBattleData(GetGuid());
        }

        /// <summary>
        /// Task updating the state of the objective from the battle; null when the state is only
        /// set from outside.
        /// </summary>
        public virtual ITask GetTaskCheck()
        {
            return null;
        }

        /// <summary>
        /// Task restoring what the objective shows after a saved battle is loaded; null when there
        /// is nothing to restore.
        /// </summary>
        public virtual ITask GetTaskLoad()
        {
            return null;
        }

        /// <summary>
        /// Steps showing the hints of the objective, such as the cells to reach.
        /// </summary>
        protected virtual IEnumerable<IStep> GetActiveSteps()
        {
            yield break;
        }

        /// <summary>
        /// Steps hiding what GetActiveSteps showed.
        /// </summary>
        protected virtual IEnumerable<IStep> GetDeactiveSteps()
        {
            yield break;
        }

        /// <summary>
        /// Shows the hints of the objective in play.
        /// </summary>
        public static Action GetCurrentActiveAction()
        {
            return new ActionObjectiveBattle(BattleManager.GetObjective(), true);
        }

        /// <summary>
        /// Hides the hints of the objective in play.
        /// </summary>
        public static Action GetCurrentDeactiveAction()
        {
            return new ActionObjectiveBattle(BattleManager.GetObjective(), false);
        }
    }
}
