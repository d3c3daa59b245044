// Stand-in for the I2 Localization component (I2.Loc): writes its term's translation, with the {[NAME]} parameters
// applied, into the TMP_Text or UI Text of its GameObject, and again when the language changes.
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        [SerializeField] string mTerm = string.Empty;

        // The language of the last localization; null until the first one.
        string localizedLanguage;

        void OnEnable()
        {
            LocalizationManager.Register(this);
            OnLocalize(false);
        }

        void OnDisable()
        {
            LocalizationManager.Unregister(this);
        }

        void OnDestroy()
        {
            LocalizationManager.Unregister(this);
        }

        /// <summary>
        /// Writes the translation of Term into the text of this GameObject. Without force nothing is done when the
        /// language is the one of the last localization. A term with no translation leaves the text as it is.
        /// </summary>
        public void OnLocalize(bool force = false)
        {
            string language = LocalizationManager.CurrentLanguage;
            if (!force && localizedLanguage == language)
                return;
            localizedLanguage = language;

            if (string.IsNullOrEmpty(mTerm))
                return;
            string translation = LocalizationManager.GetTranslation(mTerm, true, 0, true, true, gameObject, null);
            if (translation == null)
                return;

            TMPro.TMP_Text tmpText = GetComponent<TMPro.TMP_Text>();
            if (tmpText != null)
            {
                tmpText.text = translation;
                return;
            }
            UnityEngine.UI.Text uiText = GetComponent<UnityEngine.UI.Text>();
            if (uiText != null)
                uiText.text = translation;
        }
    }
}
