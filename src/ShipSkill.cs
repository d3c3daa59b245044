using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

/// <summary>
/// Upgrade of the ship bought or rewarded once per campaign; Execute applies its bonuses to the
/// save when it is first added.
/// </summary>
[CreateAssetMenu(menuName = "Config/Customization/ShipSkill")]
public class ShipSkill : SerializedScriptableObject
{
    [SerializeField]
    [I2LocTermsPopup]
    protected string description;

    public Sprite icon;

    /// <summary>
    /// Added to the deployment points of every mission.
    /// </summary>
    public int additionalDeploymentPoints;

    /// <summary>
    /// Fraction removed from the deployment cost of troops, e.g. 0.25 for a quarter.
    /// </summary>
    [Range(0, 1)]
    public float reduceTroopDeploymentCost;

    /// <summary>
    /// Added to the size of the cognition gauge.
    /// </summary>
    public int cognitionBonusPoint;

    public int additionalTechpriestSlots;

    public int additionalTroopSlots;

    /// <summary>
    /// The description term translated; its {0} to {2} are the deployment points, the troop cost
    /// reduction in percent and the cognition bonus.
    /// </summary>
    public string GetDescription()
    {
        return I2LocalizationManager.TranslateAndFormat(description, additionalDeploymentPoints,
            Mathf.RoundToInt(reduceTroopDeploymentCost * 100f), cognitionBonusPoint);
    }

    public bool IsUnlocked()
    {
        return SaveManager.Get().dataArk.tech.HasUnlockedShipSkill(this);
    }

    /// <summary>
    /// Adds the bonuses to the loaded save; called once, when the skill is first unlocked.
    /// </summary>
    public virtual void Execute()
    {
        SaveDataArkMechanicusTech tech = SaveManager.Get().dataArk.tech;
        tech.additionalDeploymentPoints += additionalDeploymentPoints;
        tech.reduceTroopDeploymentCost += reduceTroopDeploymentCost;
        tech.cognitionBonusPoint += cognitionBonusPoint;

        SaveDataArkMechanicusTeam team = SaveManager.Get().dataArk.team;
        team.nbTechpriestSlots += additionalTechpriestSlots;
        team.nbTroopSlots += additionalTroopSlots;
    }
}
