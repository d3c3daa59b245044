/*
 * On Awake, writes the localized app-version text, formatted with a hard-coded version string,
 * into a TextMeshPro label.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

// -------------------------------------------------------------------------
namespace Mechanicus.ArkMechanicus.Libraries
{
    public class UIVersionNumber : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txtVersion;

        void Awake()
        {
            // Falls back to a label on the same object; if none is found, nothing is written.
            if (txtVersion == null)
            {
                txtVersion = GetComponent<TextMeshProUGUI>();
            }

            if (txtVersion != null)
            {
                txtVersion.text = I2LocalizationManager.Format(ScriptLocalization.Game.AppVersion, new object[] { "1.3.2" });
            }
        }
    }
}
