/*
 * Deactivates every listed GameObject each time this component is enabled; a null list is skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimelineDeactiveObject : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> objects;
    
    private void OnEnable()
    {
       if(objects == null) return;
       
       foreach (var o in objects)
       {
           o.SetActive(false);
       }
    }
}
