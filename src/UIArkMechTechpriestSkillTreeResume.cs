/*
 * Builds the skill-tree summary as one branch panel for each branch with at least one unlocked
 * skill. It can also report whether any such branch exists.
 */
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Customizations;
using UnityEngine;
using UnityEngine.UI;

public class UIArkMechTechpriestSkillTreeResume : 
  UIPrefabContainer,
  IUIArkMechTechpriest
{
  public UIArkMechTechpriestSkillTreeBranchResume branchPrefab;
  [SerializeField]
  private Scrollbar scrollbar;

  public void Populate(TechpriestData techpriestData)
  {
    this.Clear();
    foreach (SkillTreeBranch branch in techpriestData.GetSkillTree().branches)
    {
      if (branch.GetUnlockedSkills().Count > 0)
      {
        UIArkMechTechpriestSkillTreeBranchResume treeBranchResume = Object.Instantiate<UIArkMechTechpriestSkillTreeBranchResume>(this.branchPrefab);
        // The scrollbar must be set before Populate, because Populate copies it into every skill
        // button the branch creates.
        treeBranchResume.scrollbar = this.scrollbar;
        treeBranchResume.Populate(branch);
        this.Push(treeBranchResume.transform);
      }
    }
  }

  public bool HasUnlockedSkills(TechpriestData techpriestData)
  {
    foreach (SkillTreeBranch branch in techpriestData.GetSkillTree().branches)
    {
      if (branch.GetUnlockedSkills().Count > 0)
        return true;
    }
    // Also returns false when the tree has no branches at all.
    return false;
  }
}
