using System;
using UnityEngine;

/// <summary>
/// Look of a UIFullButton: the default icon and the background sprite for each state. A state
/// sprite left empty falls back to the normal background.
/// </summary>
[Serializable]
public class UIFullButtonConfig
{
    public Sprite icon;

    public Sprite background;
    public Sprite backgroundHighlight;
    public Sprite backgroundPressed;
    public Sprite backgroundDisabled;

    public Sprite GetBackground(UIStateButton.STATE state)
    {
        Sprite sprite = null;
        switch (state)
        {
            case UIStateButton.STATE.HIGHLIGHT:
                sprite = backgroundHighlight;
                break;
            case UIStateButton.STATE.PRESSED:
                sprite = backgroundPressed;
                break;
            case UIStateButton.STATE.DISABLE:
                sprite = backgroundDisabled;
                break;
        }

        return sprite != null ? sprite : background;
    }
}
