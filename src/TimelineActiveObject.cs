/*
 * Activates every listed GameObject each time this component is enabled; a null list is skipped,
 * but a null entry throws.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class TimelineActiveObject : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> objects;
    
    private void OnEnable()
    {
       if(objects == null) return;
       
       foreach (var o in objects)
       {
           o.SetActive(true);
       }
    }
}
