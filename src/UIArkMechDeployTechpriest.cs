/*
 * Drives one techpriest button on the deployment screen. Setup shows the portrait, with a warning
 * for a naked techpriest. A click either shows a deploy-forbidden message or toggles deployment
 * through the onSelected and onUnselected callbacks. Whether the techpriest counts as deployed is
 * read from the mission window's deployment window, and the gamepad prompt label follows that
 * state.
 */
using System;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.GameSystems.Ui;
using I2.Loc;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config.I2Localization;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Mechanicus.Config.I2Localization.I2LocalizationConfig;

public class UIArkMechDeployTechpriest : UIStateButton, IPointerClickHandler
{
    public Action<UIArkMechDeployTechpriest, TechpriestData> onSelected;
    public Action<TechpriestData> onUnselected;
    private bool isSelected;
    private TechpriestData data;
    private Sprite normalBorder;
    public TechpriestData Data => data;
    [SerializeField]
    private Image portrait;
    [SerializeField]
    private Image border;
    [SerializeField]
    private Image warning;
    [SerializeField]
    private Sprite disabledBorder;
    [SerializeField] private Image locker;
    public GameObject btnGamepad;

    public void Setup(TechpriestData data)
    {
        this.data = data;
        locker.gameObject.SetActive(false);
        // The border sprite present at Setup is cached as the selected look before being swapped
        // to the disabled sprite.
        this.normalBorder = this.border.sprite;
        // A naked techpriest gets the disabled avatar and no material.
        portrait.sprite = !data.IsNaked() ? data.GetInfo().avatarEnabled : data.GetInfo().avatarDisabled;
        portrait.material = !data.IsNaked() ? data.GetInfo().matAvatar : null;
        border.sprite = disabledBorder;
        warning.gameObject.SetActive(data.IsNaked());
        UpdateControllerHelper();
    }

    private void UpdateControllerHelper()
    {
        if (EventSystem.current == null) return;
        // The prompt changes only while this button holds the gamepad selection, so other buttons
        // cannot overwrite it.
        if (EventSystem.current.currentSelectedGameObject != btnGamepad) return;
        if (IsDeployed())
        {
            ControllerManager.ControllerHelper.SetAction3(ScriptLocalization.DlcHeretek.ActionRemoveTechpriest, GLOBAL_ACTION.G_SUBMIT);
        }
        else
        {
            ControllerManager.ControllerHelper.SetAction3(ScriptLocalization.DlcHeretek.ActionAddTechpriest, GLOBAL_ACTION.G_SUBMIT);
        }
    }

    public void SetGameContext(IGameContext context)
    {
        UiButtonConstraintContext button = btnGamepad.GetComponent<UiButtonConstraintContext>();
        if (button != null)
        {
            button.SetGameContext(context);
        }
    }


    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (data == null)
            return;

        if (data.IsNaked())
        {
            var window = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
            // Naked techpriests never reach the select callbacks; the deployment window shows the
            // confirm text instead.
            window.deploymentWindow.DeployForbidden(ScriptLocalization.UI.DeployNakedConfirm);
            return;
        }

        if (!IsDeployed())
            onSelected?.Invoke(this, data);
        else
            onUnselected?.Invoke(data);
        gameObject.SafePlayOneShot(Data.info.sfxSelectionHub);
        // Runs after the callbacks so the prompt shows the action that now applies.
        UpdateControllerHelper();
    }

    private bool IsDeployed()
    {
        var window = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
        if (window.deploymentWindow.HasTechpriest(data))
        {
            return true;
        }

        return false;
    }

    public void Select()
    {
        portrait.color = Color.white;
        border.sprite = normalBorder;
        UpdateControllerHelper();
    }

    public void Unselect()
    {
        border.sprite = disabledBorder;
        // Resets the third action prompt using SetAction3's default arguments.
        ControllerManager.ControllerHelper.SetAction3();
    }
}
