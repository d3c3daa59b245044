/*
 * Swaps an Image's sprite and color to the values stored for the button's state. Preview reuses
 * Begin so the inspector preview matches runtime, and End restores nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace ZenveVik.GameSystems.Ui
{
    public class UiButtonEffectImage : UiButtonEffect<UiButtonEffectDataImage>
    {
        [SerializeField]    private Image image;
        [SerializeField]    private bool updateSprite;
        [SerializeField]    private bool updateColor;

        protected override void Preview(UiButton.STATE state)
        {
            Begin(state);
        }

        protected override void Begin(UiButton.STATE state)
        {
            // If image is null -> return
            if (image == null)
                return;

            UiButtonEffectDataImage buttonUpdate = GetButtonUpdate(state);

            // Begin sprite
            if (updateSprite)
                image.sprite = buttonUpdate.sprite;

            // Begin color
            if (updateColor)
                image.color = buttonUpdate.color;
        }

        protected override void End(UiButton.STATE state)
        {

        }
    }
}
