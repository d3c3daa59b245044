/*
 * Reparents a transform to the nearest Canvas found through GetComponentInParent, keeping its
 * world placement. If no Canvas is found, nothing changes.
 */
using UnityEngine;

public static class UIExtensions
{
    public static void DetachToCanvas( this Transform transform )
    {
        Canvas canvas = transform.GetComponentInParent<Canvas>();

        if ( canvas != null )
        {
            transform.SetParent( canvas.transform, true );
        }
    }
}
