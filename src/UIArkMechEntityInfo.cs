/*
 * Shows a techpriest's details panel: portrait, name, level, health and armor, customization
 * gauge, skill-tree summary, attribute and lifetime statistic lines, and equipped items. Populate
 * stores the data, rebinds a skill-tree change event to Refresh and redraws. Refresh is the only
 * redraw path, and it skips each optional widget whose reference is unassigned. A static
 * resource-change event, subscribed only while the panel is enabled, recomputes the level-up cost
 * display. Two fields track data, the one shown and the one whose event is hooked, so the hook is
 * always removed from the right object.
 */
using System;
using ZenveVik.AssetLibrary;
using I2.Loc;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.HUD;
using Mechanicus.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

public class UIArkMechEntityInfo : 
  MonoBehaviour,
  IUIArkMechEntityData
{
  [SerializeField]
  private UIArkMechTechpriestStat prefabStatLine;
  [SerializeField]
  private Scrollbar statLineScrollbar;
  [SerializeField]
  private Transform trContainerStats;
  public UIPrefabContainer equipmentContainer;
  [SerializeField]
  private UIArkMechCostHandler costHandler;
  [SerializeField]
  private TextMeshProUGUI labelLevelUpWarning;
  /// <summary>
  /// Entity currently shown. It is null when Populate received null or data that is not a
  /// TechpriestData, and then Refresh draws nothing.
  /// </summary>
  private TechpriestData techpriestData;
  [SerializeField]
  private TextMeshProUGUI buttonSkillTreeLabel;
  [SerializeField]
  private UIButton btnDisciplines;

  public TextMeshProUGUI name;

  public UIArkMechEntityRename entityRename;

  public Image portrait;

  public UIArkMechTechpriestCustomizationGauge customizationGauge;

  public HUDEntityLife hudEntityLife;

  public TextMeshProUGUI level;

  public UIArkMechTechpriestSkillTreeResume skillTreeResume;

  /// <summary>
  /// Instance that has Refresh attached to its OnSkillTreeDataChanged. It is kept apart from
  /// techpriestData so that Unlisten detaches from the old object after techpriestData has already
  /// been replaced.
  /// </summary>
  private TechpriestData currentlyListening;

  public void Populate(EntityData data)
  {
    this.techpriestData = data as TechpriestData;
    // Unlisten runs before any new subscription, so calling Populate again with the same
    // techpriest leaves one Refresh handler instead of stacking them.
    this.Unlisten();
    this.Refresh();
    // With null data Refresh returns early, so the panel keeps whatever it showed before and no
    // event is hooked.
    if (!(this.techpriestData != null))
      return;
    this.techpriestData.OnSkillTreeDataChanged += new Action(this.Refresh);
    this.currentlyListening = this.techpriestData;
    // The rename widget is optional and only ever receives valid techpriest data.
    if (!((UnityEngine.Object) this.entityRename != (UnityEngine.Object) null))
      return;
    this.entityRename.SetData(this.techpriestData);
  }

  /// <summary>
  /// The handler is removed again in OnDisable, so the panel only reacts while enabled.
  /// </summary>
  private void OnEnable() => ArkMechanicusConfig.OnResourceDataValueChanged += new Action<int>(this.OnResourceDataValueChanged);

  private void OnDisable()
  {
    ArkMechanicusConfig.OnResourceDataValueChanged -= new Action<int>(this.OnResourceDataValueChanged);
    // Disabling also drops the skill-tree hook, and OnEnable does not restore it. After
    // re-enabling, Populate must be called again before skill-tree changes trigger Refresh.
    this.Unlisten();
  }

  /// <summary>
  /// The argument is not read and the cost is recomputed from the techpriest's current level, which
  /// is why Refresh can call this with -1.
  /// </summary>
  private void OnResourceDataValueChanged(int value)
  {
    if ((UnityEngine.Object) null == (UnityEngine.Object) this.costHandler || this.techpriestData == null)
      return;
    int xpForNextLevel = AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(this.techpriestData.level);
    // A negative requirement from the XP config hides the cost display. Otherwise the display is
    // shown and initialised with that amount, so 250 XP needed gives a cost of 250.
    if (xpForNextLevel < 0)
    {
      this.costHandler.gameObject.SetActive(false);
    }
    else
    {
      this.costHandler.gameObject.SetActive(true);
      this.costHandler.Initialize(xpForNextLevel);
    }
  }

  private void Unlisten()
  {
    if (!(this.currentlyListening != null))
      return;
    this.currentlyListening.OnSkillTreeDataChanged -= new Action(this.Refresh);
    this.currentlyListening = (TechpriestData) null;
  }

  private void Refresh()
  {
    // Every step below assumes techpriestData is set.
    if (this.techpriestData == null)
      return;
    if ((UnityEngine.Object) this.hudEntityLife != (UnityEngine.Object) null)
    {
      this.hudEntityLife.Reveal();
      // Shows current life against maximum HP, and both armor values at their maxima, each
      // attribute truncated to int.
      this.hudEntityLife.SetHealth(this.techpriestData.GetLife(), (int) this.techpriestData.attributes.GetValue<AttributeHPMax>());
      this.hudEntityLife.SetArmorPhysical((int) this.techpriestData.attributes.GetValue<AttributeArmorPhysicalMax>());
      this.hudEntityLife.SetArmorEnergetic((int) this.techpriestData.attributes.GetValue<AttributeArmorEnergeticMax>());
    }
    this.name.text = this.techpriestData.GetName();
    // Any NullReferenceException here is caught and ignored, so a missing info record leaves the
    // portrait as it was and the rest of the refresh still runs.
    try
    {
      this.portrait.sprite = this.techpriestData.GetInfo().avatarEnabled;
      this.portrait.material = this.techpriestData.GetInfo().matAvatar;
    }
    catch (NullReferenceException ex)
    {
    }
    if ((UnityEngine.Object) this.level != (UnityEngine.Object) null)
      this.level.text = I2LocalizationManager.Format(ScriptLocalization.Update1.HUB_Character_Level, this.techpriestData.level.ToString());
    if ((UnityEngine.Object) this.customizationGauge != (UnityEngine.Object) null)
      this.customizationGauge.Populate((EntityData) this.techpriestData);
    // Recomputes the level-up cost for the current level.
    if ((UnityEngine.Object) this.costHandler != (UnityEngine.Object) null)
      this.OnResourceDataValueChanged(-1);
    try
    {
      // Puts the first tab of a child tab group back into view on every refresh; null references
      // from this lookup are swallowed like the portrait's.
      UITab componentInChildren = this.GetComponentInChildren<UITab>();
      if ((UnityEngine.Object) componentInChildren != (UnityEngine.Object) null)
        componentInChildren.ShowTab(componentInChildren.tabs[0]);
    }
    catch (NullReferenceException ex)
    {
    }
    if ((UnityEngine.Object) this.buttonSkillTreeLabel != (UnityEngine.Object) null)
      this.buttonSkillTreeLabel.text = !ArkMechanicusConfig.CanLevelUp(this.techpriestData) ? ScriptLocalization.UI.BtnDisciplines : ScriptLocalization.Update1.UI_BtnLevelUp;
    if ((UnityEngine.Object) this.skillTreeResume != (UnityEngine.Object) null)
    {
      this.skillTreeResume.Populate(this.techpriestData);
      if ((UnityEngine.Object) this.labelLevelUpWarning != (UnityEngine.Object) null)
      {
        // Keeps the label's RGB and sets its alpha to half.
        this.labelLevelUpWarning.color = new Color(this.labelLevelUpWarning.color.r, this.labelLevelUpWarning.color.g, this.labelLevelUpWarning.color.b, 0.5f);
        // The warning shows only when no branch has an unlocked skill, and it is updated only when
        // the skill-tree summary is assigned.
        this.labelLevelUpWarning.gameObject.SetActive(!this.skillTreeResume.HasUnlockedSkills(this.techpriestData));
      }
    }
    this.RefreshStats();
    if (!((UnityEngine.Object) this.equipmentContainer != (UnityEngine.Object) null))
      return;
    // Equipment icons are rebuilt from scratch: the container is cleared, then one UIEquipment is
    // created per equipped item.
    this.equipmentContainer.Clear();
    foreach (IEquipment equipment in this.techpriestData.GetEquipments())
      UIEquipment.Create(this.equipmentContainer.transform, equipment);
  }

  /// <summary>
  /// Gives controller focus to the disciplines button, so btnDisciplines must be assigned.
  /// </summary>
  public void SelectFirstElement() => ControllerManager.SetSelectedObject(this.btnDisciplines.gameObject);

  /// <summary>
  /// Rebuilds the stat list as nineteen lines: six current attribute values followed by thirteen
  /// lifetime statistics. Each line is made from prefabStatLine and tied to the shared scrollbar so
  /// gamepad navigation can scroll to it. Only Refresh calls this, after it has checked
  /// techpriestData for null.
  /// </summary>
  private void RefreshStats()
  {
    if ((UnityEngine.Object) this.trContainerStats == (UnityEngine.Object) null)
      return;
    // Destroy is deferred to the end of the frame, so the old lines stay in the hierarchy during
    // this call and the new ones are added after them.
    foreach (Component component in this.trContainerStats)
      UnityEngine.Object.Destroy((UnityEngine.Object) component.gameObject);
    UIArkMechTechpriestStat mechTechpriestStat2 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat2.Init(ScriptLocalization.UI.Stat_AttributeHPMax + ": ", this.techpriestData.attributes.Get<AttributeHPMax>().GetValue().ToString());
    // The stat line prefab must hold a UiButtonGamepadScrollbarLogs among its children, or this
    // line throws.
    mechTechpriestStat2.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat3 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat3.Init(ScriptLocalization.UI.Stat_AttributeArmorEnergeticMax + ": ", this.techpriestData.attributes.Get<AttributeArmorEnergeticMax>().GetValue().ToString());
    mechTechpriestStat3.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat4 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat4.Init(ScriptLocalization.UI.Stat_AttributeArmorPhysicalMax + ": ", this.techpriestData.attributes.Get<AttributeArmorPhysicalMax>().GetValue().ToString());
    mechTechpriestStat4.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat5 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    // Damage is prefixed with "+", and critical below gets both "+" and "%", for example "+15%".
    mechTechpriestStat5.Init(ScriptLocalization.UI.Stat_AttributeDamage + ": ", "+" + this.techpriestData.attributes.Get<AttributeDamage>().GetValue().ToString());
    mechTechpriestStat5.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat6 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat6.Init(ScriptLocalization.UI.Stat_AttributeCritical + ": ", "+" + this.techpriestData.attributes.Get<AttributeCritical>().GetValue().ToString() + "%");
    mechTechpriestStat6.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat7 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat7.Init(ScriptLocalization.UI.Stat_AttributeMovementRangeMax + ": ", this.techpriestData.attributes.Get<AttributeMovementRangeMax>().GetValue().ToString());
    mechTechpriestStat7.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat8 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    // From here on the values come from the lifetime statistics record rather than from
    // attributes.
    mechTechpriestStat8.Init(ScriptLocalization.UI.Stat_DamageDealt_Name + ": ", this.techpriestData.statistics.statDamageDealt.ToString());
    mechTechpriestStat8.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat9 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat9.Init(ScriptLocalization.UI.Stat_CriticalDealt_Name + ": ", this.techpriestData.statistics.statCriticalAttacks.ToString());
    mechTechpriestStat9.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat10 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat10.Init(ScriptLocalization.UI.Stat_EnemiesKilled_Name + ": ", this.techpriestData.statistics.statEnemiesKilled.ToString());
    mechTechpriestStat10.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat11 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat11.Init(ScriptLocalization.UI.Stat_Foot_Name + ": ", this.techpriestData.statistics.statFoot.ToString());
    mechTechpriestStat11.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat12 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat12.Init(ScriptLocalization.UI.Stat_DamageSuffered_Name + ": ", this.techpriestData.statistics.statDamageSuffered.ToString());
    mechTechpriestStat12.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat13 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat13.Init(ScriptLocalization.UI.Stat_Death_Name + ": ", this.techpriestData.statistics.statDeath.ToString());
    mechTechpriestStat13.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat14 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat14.Init(ScriptLocalization.UI.Stat_CPExtracted_Name + ": ", this.techpriestData.statistics.statCPExtracted.ToString());
    mechTechpriestStat14.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat15 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat15.Init(ScriptLocalization.UI.Stat_EnemiesScanned_Name + ": ", this.techpriestData.statistics.statEnemiesScanned.ToString());
    mechTechpriestStat15.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat16 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat16.Init(ScriptLocalization.UI.Stat_Dodge_Name + ": ", this.techpriestData.statistics.statDodgeAttack.ToString());
    mechTechpriestStat16.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat17 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat17.Init(ScriptLocalization.UI.Stat_ArmorBroken_Name + ": ", this.techpriestData.statistics.statArmorBroken.ToString());
    mechTechpriestStat17.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat18 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat18.Init(ScriptLocalization.UI.Stat_Deployments_Name + ": ", this.techpriestData.statistics.statDeployments.ToString());
    mechTechpriestStat18.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat19 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat19.Init(ScriptLocalization.UI.Stat_AugmentsEquiped_Name + ": ", this.techpriestData.statistics.statAugmentEquiped.ToString());
    mechTechpriestStat19.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
    UIArkMechTechpriestStat mechTechpriestStat20 = UnityEngine.Object.Instantiate<UIArkMechTechpriestStat>(this.prefabStatLine, this.trContainerStats);
    mechTechpriestStat20.Init(ScriptLocalization.UI.Stat_Repair_Name + ": ", this.techpriestData.statistics.statPointsRepaired.ToString());
    mechTechpriestStat20.GetComponentInChildren<UiButtonGamepadScrollbarLogs>().scrollbar = this.statLineScrollbar;
  }
}
