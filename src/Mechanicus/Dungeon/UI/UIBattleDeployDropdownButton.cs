using System;
using System.Collections.Generic;
using System.Globalization;
using Mechanicus.Dungeon.Entities;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Groups the units of one kind in the deployment list: the button shows the first unit and
    /// the count, and a click opens or closes the list of their buttons. Picking a unit closes it.
    /// </summary>
    public class UIBattleDeployDropdownButton : MonoBehaviour, IPointerClickHandler
    {
        public Image portrait;
        public TextMeshProUGUI txtCount;
        [SerializeField]
        private UIPrefabContainer listContainer;

        public event Action<INodePlayable> OnSelected;

        private readonly List<UIBattleDeployNodeButton> buttons = new List<UIBattleDeployNodeButton>();

        public bool IsOpen
        {
            get { return listContainer != null && listContainer.gameObject.activeSelf; }
        }

        public IList<UIBattleDeployNodeButton> Buttons
        {
            get { return buttons; }
        }

        public void Populate(IList<INodePlayable> playables, UIBattleDeployNodeButton buttonPrefab)
        {
            buttons.Clear();
            listContainer.Clear();

            foreach (INodePlayable playable in playables)
            {
                UIBattleDeployNodeButton button = Instantiate(buttonPrefab);
                button.Populate(playable);
                button.OnSelected += Selected;
                listContainer.Push(button.transform);
                buttons.Add(button);
            }

            if (playables.Count > 0)
            {
                portrait.sprite = playables[0].GetAvatarNormal();
                portrait.material = playables[0].GetAvatarMaterial();
            }
            if (txtCount != null)
            {
                txtCount.text = "x" + playables.Count.ToString(CultureInfo.InvariantCulture);
            }

            Hide();
        }

        public void Show()
        {
            listContainer.gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the list; the button itself stays.
        /// </summary>
        public void Hide()
        {
            listContainer.gameObject.SetActive(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsOpen)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        private void Selected(INodePlayable playable)
        {
            Hide();
            if (OnSelected != null)
            {
                OnSelected(playable);
            }
        }
    }
}
