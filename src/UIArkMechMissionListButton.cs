/*
 * When the gamepad presses this list button, it fires the button's press action, moves controller
 * selection to its gamepadButton object and sets the highlight state.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIArkMechMissionListButton : UIFullButton
{
    [SerializeField]
    private GameObject gamepadButton;

    public void OnPressGamepad()
    {
        TriggerPress();
        ControllerManager.SetSelectedObject(gamepadButton);
        SetState(STATE.HIGHLIGHT);
    }
}
