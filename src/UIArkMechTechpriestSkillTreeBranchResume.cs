/*
 * Fills one skill-tree branch panel with the branch's translated name in its skill type's colour,
 * its category icon and background, and one skill button per unlocked skill. Each button wraps its
 * skill in a new SkillInstance and is wired to the shared scrollbar, with this panel as its grid,
 * for gamepad scrolling.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Libraries.Abilities;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.UI;
using Mechanicus.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

public class UIArkMechTechpriestSkillTreeBranchResume : MonoBehaviour
{
  [SerializeField]
  private TextMeshProUGUI txtNameDiscipline;
  public Image imgIconDiscipline;
  public Image imgBackgroundDiscipline;
  public UIPrefabContainer skillContainer;
  public Scrollbar scrollbar;

  public void Populate(SkillTreeBranch skillTreeBranch)
  {
    this.txtNameDiscipline.text = I2LocalizationManager.TranslateAndFormat(skillTreeBranch.branchName);
    this.txtNameDiscipline.color = AssetLibrary.Get<UILibrary>().GetColorPair(skillTreeBranch.skillType).mainColor;
    this.imgIconDiscipline.sprite = skillTreeBranch.branchCategoryImage;
    this.imgBackgroundDiscipline.sprite = skillTreeBranch.branchCategoryBackground;
    // Clearing first makes a repeated Populate replace the buttons instead of appending to them.
    this.skillContainer.Clear();
    foreach (Skill skill in skillTreeBranch.GetUnlockedSkills())
    {
      GameObject gameObject = Object.Instantiate<GameObject>(AssetLibrary.Get<UILibrary>().prBtnSkillLog);
      ISkill toInit = (ISkill) new SkillInstance(skill, true);
      // The instance is initialised against the blank placeholder entity, not the techpriest.
      toInit.Initialize(entity: EntityEmpty.blank);
      // The button receives no ability, only the skill.
      gameObject.GetComponentInChildren<IBtnEquipment>().Initialize((Ability) null, toInit);
      gameObject.GetComponentInChildren<UiButtonGamepadScrollbarSkills>().scrollbar = this.scrollbar;
      gameObject.GetComponentInChildren<UiButtonGamepadScrollbarSkills>().InGridTransform = this.transform;
      // Buttons are instantiated without a parent and handed to the container through Push.
      this.skillContainer.Push(gameObject.transform);
    }
  }
}
