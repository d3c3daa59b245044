using System.Globalization;
using ZenveVik.Interfaces.Triggers;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Campaign gauge of the Necron awakening. The fill is the overall countdown over 100, or over
    /// the countdown itself once it goes past 100, the same scale the campaign uses to place the
    /// deployment pointers along the gauge width.
    /// </summary>
    public class UIArkMechAwakeningGauge : MonoBehaviour, IInitializable
    {
        [SerializeField]
        private Image imgFill;
        [SerializeField]
        private RectTransform gaugeRect;
        [SerializeField]
        private TextMeshProUGUI txtPercent;

        public void Initialize()
        {
            int countdown = SaveManager.Get().dataArk.story.OverallNecronCountdown;
            float target = Mathf.Max(100f, countdown);

            if (imgFill != null)
            {
                imgFill.fillAmount = countdown / target;
            }

            if (txtPercent != null)
            {
                txtPercent.text = countdown.ToString(CultureInfo.InvariantCulture) + "%";
            }
        }

        /// <summary>
        /// Width of the gauge in canvas units; a pointer at value v of target t sits at v / t times
        /// this width.
        /// </summary>
        public float GetWidth()
        {
            RectTransform rect = gaugeRect != null ? gaugeRect : GetComponent<RectTransform>();
            return rect != null ? rect.rect.width : 0f;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
