using System.Globalization;
using Mechanicus.ArkMechanicus.Config;
using TMPro;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Hub counter of the blackstone owned, kept up to date while shown.
    /// </summary>
    public class UIArkMechResources : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txtBlackstone;
        [SerializeField]
        private UIArkMechCostHandler costHandler;

        private void OnEnable()
        {
            ArkMechanicusConfig.OnResourceDataValueChanged += OnResourceDataValueChanged;
            Refresh();
        }

        private void OnDisable()
        {
            ArkMechanicusConfig.OnResourceDataValueChanged -= OnResourceDataValueChanged;
        }

        public void Show()
        {
            gameObject.SetActive(true);
            Refresh();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Refresh()
        {
            Display(ArkMechanicusConfig.ResourceDataOwned);
        }

        /// <summary>
        /// The event carries the amount to show, which is the preview amount while a purchase is
        /// being previewed.
        /// </summary>
        private void OnResourceDataValueChanged(int value)
        {
            Display(value);
        }

        private void Display(int value)
        {
            if (txtBlackstone != null)
            {
                txtBlackstone.text = value.ToString(CultureInfo.InvariantCulture);
            }
            if (costHandler != null)
            {
                costHandler.Initialize(value, false);
            }
        }
    }
}
