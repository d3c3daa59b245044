/*
 * Shows a techpriest's XP bar, count text and level, and animates XP gains. AddXP fills only up to
 * the current level's threshold, commits the XP or levels up when the tween ends, then recurses
 * with the leftover. Populate must run first, because AddXP reads the stored techpriest.
 */
using ZenveVik.AssetLibrary;
using DG.Tweening;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

public class UIArkMechTechpriestXPGauge : MonoBehaviour, IUIArkMechTechpriest
{
  public Image xpGauge;
  public Text xpText;
  public Text levelText;
  private TechpriestData techpriestData;

  public void Populate(TechpriestData techpriestData)
  {
    this.techpriestData = techpriestData;
    if (techpriestData != null)
    {
      this.gameObject.SetActive(true);
      int xp = techpriestData.xp;
      int xpForNextLevel = AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(techpriestData.level);
      this.xpText.text = xp.ToString() + "/" + xpForNextLevel.ToString();
      // For example, 30 of 120 XP shows "30/120" and a quarter-filled bar.
      this.xpGauge.fillAmount = (float) xp / (float) xpForNextLevel;
      this.levelText.text = techpriestData.level.ToString();
    }
    else
      this.gameObject.SetActive(false);
  }

  public void AddXP(int xp)
  {
    int xpForNextLevel = AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(this.techpriestData.level);
    int xpMax = xpForNextLevel - this.techpriestData.xp;
    int toAdd = Mathf.Clamp(xp, 0, xpMax);
    int remaining = xp - toAdd;
    // The tween duration equals the fraction gained, so a full bar takes one second. For 80 of 100
    // XP plus 50: toAdd is 20, remaining is 30, a 0.2 s tween runs to 1.0 and the level passes,
    // then AddXP(30) runs against the next threshold.
    float fillAmount = (float) toAdd / (float) xpForNextLevel;
    float finishValue = (float) (this.techpriestData.xp + toAdd) / (float) xpForNextLevel;
    bool levelPass = this.techpriestData.xp + toAdd >= xpForNextLevel;
    // DOTween calls OnKill both when the auto-killed tween completes and when it is killed early,
    // so the gain is committed in either case.
    this.xpGauge.DOFillAmount(finishValue, fillAmount).OnKill<Tweener>(() =>
    {
      if (levelPass)
        this.AddLevel();
      else
        this.techpriestData.xp += toAdd;
      if (remaining <= 0)
        return;
      this.AddXP(remaining);
    });
    this.xpText.DOCount(this.techpriestData.xp, this.techpriestData.xp + toAdd, fillAmount, Ease.Linear);
  }

  private void AddLevel()
  {
    this.techpriestData.AddLevel();
    this.xpGauge.fillAmount = 0.0f;
    this.levelText.text = this.techpriestData.level.ToString();
  }
}
