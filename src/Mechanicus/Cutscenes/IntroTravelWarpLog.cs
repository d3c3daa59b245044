/*
 * Marks one warp log panel. Awake fills its child text with the translated warning term, and
 * IntroTravelWarp.Spawn plays fmodEvent on it when the panel appears.
 */
using ZenveVik.Utils.I2Localization;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Cutscenes
{
    public class IntroTravelWarpLog : MonoBehaviour
    {
        [FMODUnity.EventRef][DrawWithUnity]
        public string fmodEvent;

        [SerializeField][I2LocTermsPopup]
        private string warningMessage = default;
        
        private void Awake()
        {
            this.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = I2LocalizationManager
                .TranslateAndFormat(this.warningMessage);
		}
	}
}
