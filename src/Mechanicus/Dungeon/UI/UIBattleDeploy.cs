using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Deployment panel of a battle: one button per unit that can be placed, techpriests first,
    /// and the button that starts the fight. Setup binds it to the deployment task's callbacks; the
    /// task then reports the units it places and removes. In preview the list only shows and the
    /// fight cannot be started.
    /// </summary>
    public class UIBattleDeploy : MonoBehaviour, IUIElement
    {
        [SerializeField]
        private UIPrefabContainer nodeContainer;
        [SerializeField]
        private UIBattleDeployNodeButton nodeButtonPrefab;
        [SerializeField]
        private Button btnStart;
        [SerializeField]
        private GameObject reinforcementTitle;
        [SerializeField]
        private GameObject freeCognitionInfo;

        /// <summary>
        /// Unit selected first when the deployment starts: the first one that is not dead.
        /// </summary>
        public INodePlayable firstSelected;

        private readonly Dictionary<INodePlayable, UIBattleDeployNodeButton> buttons = new Dictionary<INodePlayable, UIBattleDeployNodeButton>();
        private readonly List<INodePlayable> deployed = new List<INodePlayable>();

        private Action<INodePlayable> onSelect;
        private Action<INodePlayable> onRemove;
        private Action onStart;
        private bool forPreview;
        private bool forReinforcement;
        private bool listening;

        public void Initialize()
        {
            Listen();
            Clear();
            gameObject.SetActive(false);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show(bool forPreview)
        {
            this.forPreview = forPreview;
            gameObject.SetActive(true);
            RefreshStartButton();
        }

        /// <summary>
        /// Rebuilds the list for a deployment. The callbacks receive the unit picked or taken back,
        /// and the press of the start button.
        /// </summary>
        public void Setup(IEnumerable<INodePlayable> playables, Action<INodePlayable> onSelect, Action<INodePlayable> onRemove, Action onStart, bool forReinforcement, bool freeCognition)
        {
            Listen();
            Clear();
            this.onSelect = onSelect;
            this.onRemove = onRemove;
            this.onStart = onStart;
            this.forReinforcement = forReinforcement;

            if (reinforcementTitle != null)
            {
                reinforcementTitle.SetActive(forReinforcement);
            }
            if (freeCognitionInfo != null)
            {
                freeCognitionInfo.SetActive(freeCognition);
            }

            if (playables == null)
            {
                return;
            }

            List<INodePlayable> ordered = new List<INodePlayable>();
            foreach (INodePlayable playable in playables)
            {
                if (playable is NodeTechpriest)
                {
                    ordered.Add(playable);
                }
            }
            foreach (INodePlayable playable in playables)
            {
                if (!(playable is NodeTechpriest))
                {
                    ordered.Add(playable);
                }
            }

            foreach (INodePlayable playable in ordered)
            {
                if (playable == null || buttons.ContainsKey(playable))
                {
                    continue;
                }

                UIBattleDeployNodeButton button = Instantiate(nodeButtonPrefab);
                button.Populate(playable);
                button.OnSelected += Selected;
                button.OnRemoved += Removed;
                nodeContainer.Push(button.transform);
                buttons[playable] = button;

                // Dead units keep a button, but it is disabled.
                if (SearchAllConstraints.Dead(playable))
                {
                    button.Disable();
                }
                else if (firstSelected == null)
                {
                    firstSelected = playable;
                }
            }

            RefreshStartButton();
        }

        /// <summary>
        /// Marks the unit as placed on the field.
        /// </summary>
        public void Spawn(INodePlayable playable)
        {
            if (playable == null)
            {
                return;
            }

            if (!deployed.Contains(playable))
            {
                deployed.Add(playable);
            }

            UIBattleDeployNodeButton button;
            if (buttons.TryGetValue(playable, out button))
            {
                button.SetDeployed(true);
            }
            RefreshStartButton();
        }

        /// <summary>
        /// Marks the unit as back in the list.
        /// </summary>
        public void Remove(INodePlayable playable)
        {
            if (playable == null)
            {
                return;
            }

            deployed.Remove(playable);
            UIBattleDeployNodeButton button;
            if (buttons.TryGetValue(playable, out button))
            {
                button.SetDeployed(false);
            }
            RefreshStartButton();
        }

        /// <summary>
        /// Highlights the button of the selected unit only.
        /// </summary>
        public void OnUnitSelected(INodePlayable playable)
        {
            foreach (KeyValuePair<INodePlayable, UIBattleDeployNodeButton> pair in buttons)
            {
                pair.Value.SetSelected(pair.Key == playable);
            }
        }

        /// <summary>
        /// The fight can start once a unit is on the field, or at once for reinforcements, which
        /// may arrive with nobody.
        /// </summary>
        private void RefreshStartButton()
        {
            if (btnStart == null)
            {
                return;
            }

            btnStart.gameObject.SetActive(!forPreview);
            btnStart.interactable = !forPreview && (forReinforcement || deployed.Count > 0);
        }

        private void Clear()
        {
            buttons.Clear();
            deployed.Clear();
            firstSelected = null;
            if (nodeContainer != null)
            {
                nodeContainer.Clear();
            }
        }

        private void Listen()
        {
            if (listening || btnStart == null)
            {
                return;
            }

            btnStart.onClick.AddListener(StartPressed);
            listening = true;
        }

        private void StartPressed()
        {
            if (forPreview)
            {
                return;
            }

            if (onStart != null)
            {
                onStart();
            }
        }

        private void Selected(INodePlayable playable)
        {
            if (forPreview)
            {
                return;
            }

            OnUnitSelected(playable);
            if (onSelect != null)
            {
                onSelect(playable);
            }
        }

        private void Removed(INodePlayable playable)
        {
            if (forPreview || !deployed.Contains(playable))
            {
                return;
            }

            if (onRemove != null)
            {
                onRemove(playable);
            }
        }
    }
}
