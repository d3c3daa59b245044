/*
 * Draws a UIButton state by swapping a background sprite and a label color. HIGHLIGHTED, PRESSED
 * and SELECTED all use the highlighted sprite and differ only in text color. DISABLED pairs the
 * disabled sprite with the same white text as NORMAL. Either serialized reference may be left
 * empty, and each branch skips whichever one is null.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIButtonGreen : UIButton
    {
        [SerializeField]
        private Image imgBG;
        [SerializeField]
        private TextMeshProUGUI txtLabel;

        [SerializeField]
        private Sprite sprBGNormal;
        [SerializeField]
        private Sprite sprBGHighlighted;
        [SerializeField]
        private Sprite sprBGDisabled;

        private Color normalTextColor = Color.white;
        /// <summary>
        /// Components are written as 0–255 values divided by 255, since Unity colors use the 0–1
        /// range.
        /// </summary>
        private Color highlightedTextColor = new Color(6f / 255, 34f / 255, 28f / 255);
        private Color pressedTextColor = new Color(6f / 255, 34f / 255, 28f / 255, 0.25f);
        private Color selectedTextColor = new Color(6f / 255, 34f / 255, 28f / 255);

        /// <summary>
        /// Called by UIButton.SetState only for changes it accepts, so this never sees states
        /// dropped while the Button is non-interactable or selected.
        /// </summary>
        protected override void RefreshState(STATE state)
        {
            switch (state)
            {
                case STATE.NORMAL:
                {
                    if (imgBG != null)
                    {
                        imgBG.sprite = sprBGNormal;
                    }

                    if (txtLabel != null)
                    {
                        txtLabel.color = normalTextColor;
                    }

                    break;
                }

                case STATE.HIGHLIGHTED:
                {
                    if (imgBG != null)
                    {
                        imgBG.sprite = sprBGHighlighted;
                    }

                    if (txtLabel != null)
                    {
                        txtLabel.color = highlightedTextColor;
                    }

                    break;
                }

                // Pressed keeps the highlighted background and only fades the label: the same dark
                // color at alpha 0.25 instead of 1.
                case STATE.PRESSED:
                {
                    if (imgBG != null)
                    {
                        imgBG.sprite = sprBGHighlighted;
                    }

                    if (txtLabel != null)
                    {
                        txtLabel.color = pressedTextColor;
                    }

                    break;
                }

                case STATE.SELECTED:
                {
                    if (imgBG != null)
                    {
                        imgBG.sprite = sprBGHighlighted;
                    }

                    if (txtLabel != null)
                    {
                        txtLabel.color = selectedTextColor;
                    }

                    break;
                }

                case STATE.DISABLED:
                {
                    if (imgBG != null)
                    {
                        imgBG.sprite = sprBGDisabled;
                    }

                    if (txtLabel != null)
                    {
                        txtLabel.color = normalTextColor;
                    }

                    break;
                }
            }
        }
    }
}
