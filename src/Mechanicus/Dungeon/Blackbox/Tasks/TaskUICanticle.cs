using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// While a unit of the squad waits for orders, the canticle button shows the canticles the
    /// squad can still sing in this expedition, for reading only; pressing it again, or picking
    /// one, closes the list. The canticles sung in this battle stay listed on the side.
    /// </summary>
    public class TaskUICanticle : Task, ITaskSubMultiple, ITaskActive
    {
        private bool isOpen;

        public TaskUICanticle()
        {
        }

        public override IEnumerator Execute()
        {
            yield break;
        }

        void ITaskActive.Activate()
        {
            InputManager.Get<InputContextControlUnit, InputInterpreterUICanticle>().OnCanticleOpenTriggered += OnCanticleOpenTriggered;
            UICanticlesBtnChoose.OnCanticleChosen += OnCanticleChosen;
        }

        /// <summary>
        /// Removes every handler Activate added, and closes the list when it is open.
        /// </summary>
        void ITaskActive.Deactivate()
        {
            InputManager.Get<InputContextControlUnit, InputInterpreterUICanticle>().OnCanticleOpenTriggered -= OnCanticleOpenTriggered;
            UICanticlesBtnChoose.OnCanticleChosen -= OnCanticleChosen;

            if (isOpen)
            {
                Close();
            }
        }

        TaskConfig.SUBTASK_TYPE ITaskSub.GetSubTaskType()
        {
            return TaskConfig.SUBTASK_TYPE.UI;
        }

        /// <summary>
        /// The canticles of the expedition not sung yet.
        /// </summary>
        public static List<Canticle> GetAvailableCanticles()
        {
            return DungeonManager.canticles.FindAll(canticle => canticle != null && !DungeonManager.canticlesUsed.Contains(canticle));
        }

        private void OnCanticleOpenTriggered()
        {
            if (isOpen)
            {
                Close();
                return;
            }

            List<Canticle> available = GetAvailableCanticles();
            if (available.Count == 0)
            {
                AddStepError();
                return;
            }

            isOpen = true;
            AppendStep(new StepCallMethod(() =>
            {
                UICanticles ui = UIManager.GetUI<UICanticles>();
                if (ui != null)
                {
                    ui.canticles = available;
                    ui.Show();
                }
            }));
        }

        private void OnCanticleChosen(Canticle canticle)
        {
            if (isOpen)
            {
                Close();
            }
        }

        private void Close()
        {
            isOpen = false;
            AppendStep(new StepCallMethod(() =>
            {
                UICanticles ui = UIManager.GetUI<UICanticles>();
                if (ui != null)
                {
                    ui.Leave(false);
                }
            }));
        }
    }
}
