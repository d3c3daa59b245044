using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Icon button with a background whose sprite follows the button state, as set by the config
/// given to Setup. Setup leaves the colours alone, so callers may tint before or after it.
/// </summary>
public class UIFullButton : UIIconButton
{
    public Image background;

    private UIFullButtonConfig config;
    private bool listening;

    /// <summary>
    /// A null config keeps the current sprites.
    /// </summary>
    public void Setup(UIFullButtonConfig config)
    {
        this.config = config;
        if (!listening)
        {
            OnChangeState += ApplyBackground;
            listening = true;
        }

        if (config == null)
        {
            return;
        }

        if (icon != null && config.icon != null)
        {
            icon.sprite = config.icon;
        }

        ApplyBackground(state);
    }

    private void ApplyBackground(STATE state)
    {
        if (config == null || background == null)
        {
            return;
        }

        background.sprite = config.GetBackground(state);
    }
}
