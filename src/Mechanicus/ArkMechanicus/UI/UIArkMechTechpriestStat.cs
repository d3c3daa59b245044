using TMPro;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// One line of the character sheet statistics: a label and its value.
    /// </summary>
    public class UIArkMechTechpriestStat : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txtLabel;
        [SerializeField]
        private TextMeshProUGUI txtValue;

        public void Init(string label, string value)
        {
            if (txtLabel != null)
            {
                txtLabel.text = label;
            }
            if (txtValue != null)
            {
                txtValue.text = value;
            }
        }
    }
}
