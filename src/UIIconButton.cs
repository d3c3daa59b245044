using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// State button that shows an icon; callers set the icon sprite and colour directly.
/// </summary>
public class UIIconButton : UIStateButton
{
    public Image icon;
}
