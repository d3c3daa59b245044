/*
 * Recolors a TextMeshPro label from the data for the button's state and can also replace its text.
 * Preview reuses Begin, and End leaves the label as it is.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sirenix.OdinInspector;

namespace ZenveVik.GameSystems.Ui
{
    public class UiButtonEffectTextMeshProUi : UiButtonEffect<UiButtonEffectDataTextMeshProUi>
    {
        [SerializeField]    private TextMeshProUGUI text;
        [ToggleGroup("updateText", groupTitle: "Update text")]
        public bool updateText;
        [ToggleGroup("updateText")]
        public string newText;
        [SerializeField]    private bool updateColor;

        protected override void Preview(UiButton.STATE state)
        {
            Begin(state);
        }

        protected override void Begin(UiButton.STATE state)
        {
            // If text is null -> return
            if (text == null)
                return;

            UiButtonEffectDataTextMeshProUi buttonUpdate = GetButtonUpdate(state);

            // Begin color
            if (updateColor)
                text.color = buttonUpdate.color;

            // Update text
            if(updateText)
                text.text = newText;
        }

        protected override void End(UiButton.STATE state)
        {

        }
    }
}
