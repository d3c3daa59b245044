/*
 * Displays one IUIBuff as a row with its name, description and icon; the remaining-turn counter
 * appears only for buffs that are not decreased on base attack and have a positive turn count.
 */
#region

using ZenveVik.GameSystems.Ui;
using Mechanicus.Dungeon.Data.Buffs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class UIBuffInfo : UIStateButton
{
    public Image icon;
    public TextMeshProUGUI buffName;
    public TextMeshProUGUI buffDescription;
    public TextMeshProUGUI remainingTurn;
    public Image remainingTurnIcon;
    public UiButton btnGamepad;
    private IUIBuff buff;

    public void SetBuff(IUIBuff buff)
    {
        this.buff = buff;
        buffName.text = buff.GetName();
        buffDescription.text = buff.GetDescription();
        icon.sprite = buff.GetIcon();

        // For example, UIBuffSkill reports -1 turns, so rows built for skills always hide the
        // counter and its icon; this method never reactivates them.
        if (buff.GetDecreaseBehaviour() != Buff.DECREASE_BEHAVIOUR.BASE_ATTACK && buff.GetNbTurn() > 0)
        {
            remainingTurn.text = buff.GetNbTurn().ToString();
        }
        else
        {
            remainingTurn.gameObject.SetActive(false);
            remainingTurnIcon.gameObject.SetActive(false);
        }
    }
}
