/*
 * Lets a UI button act as a gamepad-navigable slot. Mouse enter and exit turn its green highlight
 * on and off, and the click callback calls the button's onClick, so a selector can drive it the
 * way a mouse would.
 */
using Mechanicus.ArkMechanicus.UI;
using UnityEngine;
using UnityEngine.UI;

public class GamepadSelecatableButton : MonoBehaviour, ISelectableSlot, IClickableSlot
{
    Button btn;
    UIButtonGreen btnGreen;

    void Awake()
    {
        btn = GetComponent<Button>();
        btnGreen = GetComponent<UIButtonGreen>();
    }

    public Transform SlotTransform { get; private set; }

    public void OnMouseEnter()
    {
        btnGreen.Select();
    }

    public void OnMouseExit()
    {
        btnGreen.UnSelect();
    }

    public void OnMouseUpAsButton()
    {
        btn.onClick.Invoke();
    }
}
