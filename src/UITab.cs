using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of tabs: each tab pairs a button with the content it shows. One tab is shown at a
/// time: showing a tab hides the content of the others and keeps its own button highlighted.
/// Pressing a tab's button shows it. The first tab is shown when the group wakes.
/// </summary>
public class UITab : MonoBehaviour
{
    [Serializable]
    public class Tab
    {
        public UIStateButton button;
        public GameObject content;
    }

    public List<Tab> tabs = new List<Tab>();

    /// <summary>
    /// Raised with the tab shown, each time it changes.
    /// </summary>
    public event Action<Tab> OnTabChanged;

    private Tab current;
    private readonly Dictionary<UIStateButton, Action> pressHandlers = new Dictionary<UIStateButton, Action>();

    private void Awake()
    {
        foreach (Tab tab in tabs)
        {
            if (tab == null || tab.button == null || pressHandlers.ContainsKey(tab.button))
            {
                continue;
            }

            Tab pressed = tab;
            Action handler = () => ShowTab(pressed);
            pressHandlers[tab.button] = handler;
            tab.button.OnPressed += handler;
        }

        if (current == null && tabs.Count > 0)
        {
            ShowTab(tabs[0]);
        }
    }

    private void OnDestroy()
    {
        foreach (KeyValuePair<UIStateButton, Action> pair in pressHandlers)
        {
            if (pair.Key != null)
            {
                pair.Key.OnPressed -= pair.Value;
            }
        }
        pressHandlers.Clear();
    }

    public void ShowTab(Tab tab)
    {
        if (tab == null || !tabs.Contains(tab))
        {
            return;
        }

        foreach (Tab other in tabs)
        {
            if (other == null || other == tab)
            {
                continue;
            }

            if (other.content != null)
            {
                other.content.SetActive(false);
            }
            if (other.button != null)
            {
                other.button.ReleaseHighlight();
            }
        }

        if (tab.content != null)
        {
            tab.content.SetActive(true);
        }
        if (tab.button != null)
        {
            tab.button.ForceHighlight();
        }

        bool changed = current != tab;
        current = tab;
        if (changed)
        {
            OnTabChanged?.Invoke(tab);
        }
    }
}
