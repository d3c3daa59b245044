/*
 * Button for one passive skill. It is coloured with the pair the UI library gives for its
 * reference skill and takes its icon from SkillBehaviourIcons. Pointer enter and exit, wired up in
 * Start, dispatch the skill pointer events and call the static onHover and onExit callbacks. Every
 * item shares those callbacks.
 */
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Input;
using System;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Entities;
using Mechanicus.ArkMechanicus.Libraries;

public class UISkillsPassiveItem : UIFullButton {
    private ISkill skill;
    public static Action<ISkill> onHover;
    public static Action onExit;

    void Start() {
        OnEnter += Enter;
        OnExit += Exit;
    }

    public void Populate(ISkill skill) {
        this.skill = skill;
        UILibrary def = AssetLibrary.Get<UILibrary>();

        UIFullButtonConfig config = def.skillPassive;
        ColorPair colorPair = def.GetColorPair(skill.GetRefSkill());

        icon.color = colorPair.mainColor;
        background.color = colorPair.secondaryColor;

        Setup(config);
        icon.sprite = skill.Get<SkillBehaviourIcons>().GetIcon();
    }

    private void Enter(STATE state) {
        InputEvents.OnBtnSkillPointerEnter.Dispatch(skill);
        if (onHover != null) {
            onHover(skill);
        }
    }

    private void Exit() {
        InputEvents.OnBtnSkillPointerExit.Dispatch(skill);
        if (onExit != null) {
            onExit();
        }
    }
}
