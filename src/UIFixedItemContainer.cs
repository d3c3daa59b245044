using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Block with a banner, a title and a fixed row of item slots laid out in the scene; each slot is
/// a container, usually limited to one item so that filling it again replaces its content.
/// </summary>
public class UIFixedItemContainer : MonoBehaviour
{
    public Image banner;
    public TextMeshProUGUI title;
    public List<UIPrefabContainer> items = new List<UIPrefabContainer>();
}
