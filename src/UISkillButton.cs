/*
 * Shows one skill slot. Setup activates the slot, sets the skill's icon, lights one cost pip per
 * point of tactical point cost and draws the cooldown overlay, then clears the selection frame.
 * Empty hides the slot and its pips and shows the empty image instead. Focus and Blur only toggle
 * the selection frame. The cooldown display needs cooldownFillImage and cooldownText assigned and
 * is skipped otherwise.
 */
using I2.Loc;
using Mechanicus.Config;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISkillButton : UIIconButton
{
    public Image cooldownFillImage;
    public UIPanel cooldownPanel;
    public TextMeshProUGUI cooldownText;

    [SerializeField]
    private Transform cognitionContainer;
    public Image imgEmpty;
    public Image imgSelected;
    public GameObject containerButton;

    public void Setup(ISkill skill)
    {
        // Re-activates the slot in case Empty hid it earlier.
        this.gameObject.SetActive(true);
        containerButton.SetActive(true);
        imgEmpty.gameObject.SetActive(false);

        icon.sprite = skill.Get<SkillBehaviourIcons>().GetIcon();
        
        SetupCognition(skill);
        SetupCooldown(skill);
        Blur();
    }

    public void Focus()
    {
        imgSelected.gameObject.SetActive(true);
    }
    
    public void Blur()
    {
        imgSelected.gameObject.SetActive(false);
    }

    /// <summary>
    /// Empty hides the cost pips as well.
    /// </summary>
    public void Empty()
    {
        foreach (Transform transform in cognitionContainer.transform)
        {
            transform.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
        containerButton.SetActive(false);
        imgEmpty.gameObject.SetActive(true);
    }

    private void SetupCognition(ISkill skill)
    {
        if (cognitionContainer == null)
        {
            return;
        }

        SkillBehaviourTacticalPointCost cogCost = skill.Get<SkillBehaviourTacticalPointCost>();

        // All pips are hidden first, so a slot reused for a cheaper skill does not keep pips from
        // the previous one.
        foreach (Transform transform in cognitionContainer.transform)
        {
            transform.gameObject.SetActive(false);
        }

        // For a zero or missing cost it returns after hiding children, so no pips are shown.
        if (cogCost == null || cogCost.GetCost() == 0)
        {
            return;
        }

        // Lights the first cost children in order and stops when the children run out. For
        // example, cost 3 with five children shows three, and cost 7 with five children shows all
        // five.
        for (int i = 0; i < cogCost.GetCost(); i++)
        {
            if (cognitionContainer.transform.childCount <= i)
            {
                break;
            }

            Transform child = cognitionContainer.transform.GetChild(i);
            
            if (child == null)
            {
                continue;
            }

            child.gameObject.SetActive(true);
        }
    }

    private void SetupCooldown(ISkill skill)
    {
        // Resets the overlay and icon tint first, so a reused slot drops the previous skill's
        // cooldown.
        SetCooldown(false);
        icon.color = Color.white;
        
        SkillBehaviourCooldown cdCost = skill.Get<SkillBehaviourCooldown>();
        if (cdCost == null)
        {
            return;
        }


        if (IsCooldownSetup() == false)
        {
            return;
        }

        // Outside meta, a skill that CanUse reports as ALREADY_USED_IN_BATTLE gets a dimmed icon
        // and a full fill with no text, and the remaining-cooldown check is skipped.
        if (GameStateConfig.InMeta() == false)
        {
            if (skill.GetInfo().CanUse(false) == ActionErrorConfig.ERROR.ALREADY_USED_IN_BATTLE)
            {
                icon.color = new Color(1f, 1f, 1f, 0.1f);
                cooldownFillImage.fillAmount = 1f;

                cooldownText.gameObject.SetActive(false);
                return;
            }
        }

        int cooldown = skill.GetCooldown();

        if (cooldown != 0)
        {
            SetCooldown(true);

            cooldownText.gameObject.SetActive(true);
            cooldownText.text = ScriptLocalization.UI.Btn_Skill_Cooldown.Format(cooldown.ToString());

            // Remaining cooldown over the full cooldown from SkillBehaviourCooldown; for example,
            // 2 of 4 gives a fill of 0.5.
            float percentFill = (float)cooldown / cdCost.GetCooldown();
            cooldownFillImage.fillAmount = percentFill;

            icon.color = new Color(1f, 1f, 1f, 0.1f);
            cooldownPanel.Open();
            return;
        }
        
        icon.color = Color.white;
    }

    private bool IsCooldownSetup()
    {
        return cooldownFillImage != null && cooldownText != null;
    }

    private void SetCooldown(bool hasCooldown)
    {
        if (!IsCooldownSetup())
        {
            return;
        }

        if (hasCooldown == false)
        {
            cooldownPanel.Close();
            cooldownFillImage.gameObject.SetActive(false);
            return;
        }

        cooldownFillImage.gameObject.SetActive(true);
    }

}
