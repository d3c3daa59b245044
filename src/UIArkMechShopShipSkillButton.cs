/*
 * Ship skill entry in the shop. It shows the skill's description, looks normal once the skill is
 * unlocked in the ark save and disabled otherwise, and on press hands itself to onClicked. The
 * shop window sets onClicked to the ship popup's Show.
 */
using DG.Tweening;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;

public class UIArkMechShopShipSkillButton : UIStateButton {
    public ShipSkill shipSkill;
    public Transform popupContainer;
    public TextMeshProUGUI skillDescription;

    public System.Action<UIArkMechShopShipSkillButton> onClicked;

    protected override void Start() {
        base.Start();

        OnPressed += Pressed;

        UIExtensions.DetachToCanvas(popupContainer);
    }

    public void Refresh() {
        skillDescription.text = shipSkill.GetDescription();
        if (SaveManager.Get().dataArk.tech.HasUnlockedShipSkill(shipSkill)) {
            SetState(STATE.NORMAL);
        } else {
            SetState(STATE.DISABLE);
        }
    }

    private void Pressed() {
        if (onClicked != null) {
            onClicked(this);
        }
    }
}
