/*
 * Moves a menu highlight to whichever element the pointer or keyboard/gamepad navigation lands on,
 * playing a rollover sound each time. OnRollover takes the target from the event and remembers it,
 * and Focus slides this object's Y position to it.
 */
using DG.Tweening;
using FMODUnity;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;


public class MainMenuRollover : MonoBehaviour
{
    [SerializeField]
    [DrawWithUnity]
    [EventRef]
    private string rolloverEvent;
    private GameObject current;

    public void OnRollover(BaseEventData eventData)
    {
        if (!this.gameObject.activeSelf)
            return;
        FmodExtensions.SafePlayOneShot(this.gameObject, this.rolloverEvent);
        PointerEventData pointerEventData = eventData as PointerEventData;
        // Pointer events use the element under the cursor, and Focus runs only when that element
        // differs from the remembered one.
        if (pointerEventData != null && (UnityEngine.Object) this.current != (UnityEngine.Object) pointerEventData.pointerEnter)
        {
            this.current = pointerEventData.pointerEnter;
            this.Focus(this.current);
        }
        AxisEventData axisEventData = eventData as AxisEventData;
        // Axis (navigation) events use the selected object instead. An event that is neither type
        // plays the sound without moving anything.
        if (axisEventData == null || !((UnityEngine.Object) this.current != (UnityEngine.Object) axisEventData.selectedObject))
            return;
        this.current = axisEventData.selectedObject;
        this.Focus(this.current);
    }

    public void Focus(GameObject go)
    {
        if ((UnityEngine.Object) go == (UnityEngine.Object) null)
            return;
        // Killing running tweens first stops an earlier 0.3-second move from fighting the new one.
        this.transform.DOKill();
        this.transform.DOMoveY(go.transform.position.y, 0.3f);
    }
}
