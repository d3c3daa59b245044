/*
 * Adapts a passive skill to IUIBuff. Name and icon come from its description and icon behaviours,
 * falling back to an empty string or null when these behaviours are missing. The decrease
 * behaviour is fixed at END_TURN and the turn count at -1, so UIBuffInfo hides the turn counter
 * for these rows.
 */
#region

using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

#endregion

public class UIBuffSkill : IUIBuff
{
    private readonly ISkill skill;

    public UIBuffSkill(ISkill skill)
    {
        this.skill = skill;
    }

    string IUIBuff.GetName()
    {
        var skillBehaviourDescription = skill.Get<SkillBehaviourDescription>();
        if (skillBehaviourDescription == null)
            return string.Empty;

        return skillBehaviourDescription.skillName.TranslateAndFormat();
    }

    string IUIBuff.GetDescription()
    {
        var skillBehaviourDescription = skill.Get<SkillBehaviourDescription>();
        if (skillBehaviourDescription == null)
            return string.Empty;

        var description = string.Empty;
        // Each translated line is followed by a newline, e.g. lines A and B give "A\nB\n", with
        // the trailing newline kept.
        foreach (ILocalizable localizable in skillBehaviourDescription.GetDescription())
        {
            description = description + localizable.Translate() + "\n";
        }

        return description;
    }

    Sprite IUIBuff.GetIcon()
    {
        var skillBehaviourIcons = skill.Get<SkillBehaviourIcons>();
        if (skillBehaviourIcons == null)
            return null;

        return skillBehaviourIcons.GetIcon();
    }

    Buff.DECREASE_BEHAVIOUR IUIBuff.GetDecreaseBehaviour()
    {
        return Buff.DECREASE_BEHAVIOUR.END_TURN;
    }

    int IUIBuff.GetNbTurn()
    {
        return -1;
    }
}
