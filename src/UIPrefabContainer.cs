using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parent for a list of instantiated UI items. Items are pushed under the container transform
/// (this object when none is set) and Clear removes them all.
/// </summary>
public class UIPrefabContainer : MonoBehaviour
{
    [SerializeField]
    private Transform container;
    /// <summary>
    /// Zero means no limit. Otherwise pushing past the limit removes the oldest items, so a slot
    /// with a limit of one always holds the last item pushed.
    /// </summary>
    [SerializeField]
    private int maxItems = 0;

    public Transform Container
    {
        get { return container != null ? container : transform; }
    }

    /// <summary>
    /// Keeps the item's local layout values: the scale is reset to one, as instantiated prefabs
    /// expect.
    /// </summary>
    public void Push(Transform item)
    {
        if (item == null)
        {
            return;
        }

        Transform parent = Container;
        if (maxItems > 0)
        {
            while (parent.childCount >= maxItems && parent.childCount > 0)
            {
                Transform oldest = parent.GetChild(0);
                if (oldest == item)
                {
                    break;
                }
                oldest.SetParent(null, false);
                Destroy(oldest.gameObject);
            }
        }

        item.SetParent(parent, false);
        item.localScale = Vector3.one;
        item.SetAsLastSibling();
    }

    /// <summary>
    /// Items are detached before being destroyed, so the container is empty at once even though
    /// Destroy only takes effect at the end of the frame.
    /// </summary>
    public void Clear()
    {
        Transform parent = Container;
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            child.SetParent(null, false);
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Calls the action for every item that carries a T component, in child order.
    /// </summary>
    public void OnEach<T>(Action<T> action) where T : Component
    {
        foreach (T item in GetItems<T>())
        {
            action(item);
        }
    }

    public List<T> GetItems<T>() where T : Component
    {
        List<T> items = new List<T>();
        Transform parent = Container;
        for (int i = 0; i < parent.childCount; i++)
        {
            T item = parent.GetChild(i).GetComponent<T>();
            if (item != null)
            {
                items.Add(item);
            }
        }
        return items;
    }
}
