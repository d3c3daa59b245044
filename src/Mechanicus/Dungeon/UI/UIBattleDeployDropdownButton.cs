using System.Collections.Generic;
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

        public bool IsOpen
        {
            get { return listContainer != null && listContainer.gameObject.activeSelf; }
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
    }
}
