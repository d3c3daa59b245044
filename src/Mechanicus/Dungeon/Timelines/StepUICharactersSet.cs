using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Binds the party portraits to the given units, in order, and completes at once. A portrait
    /// is added for each unit beyond the ones laid out in the scene; portraits left over are
    /// hidden.
    /// </summary>
    public class StepUICharactersSet : Step
    {
        private readonly IList<INodePlayable> nodePlayables;

        public StepUICharactersSet(IList<INodePlayable> nodePlayables)
        {
            this.nodePlayables = nodePlayables;
        }

        public override void Start()
        {
            List<UIBtnCharacter> buttons = GetButtons();
            if (buttons.Count == 0)
            {
                return;
            }

            int count = nodePlayables != null ? nodePlayables.Count : 0;
            for (int i = 0; i < count; i++)
            {
                if (i >= buttons.Count)
                {
                    // New portraits are copies of the first one, in the same container.
                    buttons.Add(Object.Instantiate(buttons[0], buttons[0].transform.parent));
                }

                UIBtnCharacter button = buttons[i];
                button.gameObject.SetActive(true);
                button.Populate(nodePlayables[i]);
            }

            for (int i = count; i < buttons.Count; i++)
            {
                buttons[i].gameObject.SetActive(false);
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        /// <summary>
        /// Every party portrait: the one registered in the UI manager and its siblings in the same
        /// container, inactive ones included, in the container's order.
        /// </summary>
        public static List<UIBtnCharacter> GetButtons()
        {
            UIBtnCharacter first = UIManager.GetUI<UIBtnCharacter>();
            if (first == null)
            {
                return new List<UIBtnCharacter>();
            }

            Transform container = first.transform.parent;
            if (container == null)
            {
                return new List<UIBtnCharacter> { first };
            }

            List<UIBtnCharacter> buttons = new List<UIBtnCharacter>();
            foreach (UIBtnCharacter button in container.GetComponentsInChildren<UIBtnCharacter>(true))
            {
                // Only the portraits laid directly in the container, not ones nested in them.
                if (button.transform.parent == container)
                {
                    buttons.Add(button);
                }
            }

            return buttons;
        }

        public override string ToString()
        {
            return base.ToString() + " count: " + (nodePlayables != null ? nodePlayables.Count : 0);
        }
    }
}
