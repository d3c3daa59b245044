/*
 * Shows a mission giver's portrait as an icon button and controls an optional UIPanel on the same
 * object and a separate new-mission popup. Awake caches the panel, and Start fills the icon and
 * ties the panel's active flag to the button's state. ShowNoosphere and HideNoosphere open and
 * close the cached panel, and closing it also stops any message in the mission window.
 */
using DG.Tweening;
using I2.Loc;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIArkMechMissionGiverButton : UIIconButton
{
    public Character missionGiver;

    public GameObject gamepadButtonToSelect;

    public UIPanel newMissionPopup;

    private UIPanel selfPanel;

    private void Awake()
    {
        selfPanel = GetComponent<UIPanel>();
    }

    private void Start()
    {
        base.Start();
        if (missionGiver == null)
        {
            // With no giver, the icon stays as the prefab has it and no state handler is attached.
            return;
        }
        icon.sprite = missionGiver.portrait;
        // The noosphere material is used when it is set; otherwise the plain portrait material is
        // used.
        icon.material = ((!(missionGiver.matPortraitNoosphere != null)) ? missionGiver.matPortrait : missionGiver.matPortraitNoosphere);
        if ((bool)selfPanel)
        {
            // The panel is switched off while the button is disabled; the handler is also called
            // once now so the current state is covered.
            base.OnChangeState += DisablePopupWhenDisabled;
            DisablePopupWhenDisabled(state);
        }
    }

    public void ShowNoosphere()
    {
        if ((bool)selfPanel)
        {
            selfPanel.Open(true);
        }
    }

    public void HideNoosphere()
    {
        if ((bool)selfPanel)
        {
            selfPanel.Close();
        }
        // The message is stopped whether or not a cached panel existed.
        UIArkMechWindowMission window = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
        if ((bool)window)
        {
            window.StopMessage();
        }
    }

    public void Select()
    {
        icon.color = Color.white;
    }

    public void Focus()
    {
    }

    public void Blur()
    {
    }

    public void OpenNewMissionPopup()
    {
        // The popup's object is turned on before Open, and Close runs before it is turned off.
        newMissionPopup.gameObject.SetActive(true);
        newMissionPopup.Open();
    }

    public void CloseNewMissionPopup()
    {
        newMissionPopup.Close(true);
        newMissionPopup.gameObject.SetActive(false);
    }

    private void DisablePopupWhenDisabled(STATE state)
    {
        // The panel stays active in every state except DISABLE.
        selfPanel.active = state != STATE.DISABLE;
    }
}
