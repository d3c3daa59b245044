/*
 * Unlock condition that is met once the recorded count of attacks of one damage type reaches a
 * threshold.
 */
using I2.Loc;
using Mechanicus.Data.Constants;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

public class CanticleUnlockObjectiveAttackDone : CanticleUnlockObjective
{
    [SerializeField]
    private DamageConstant.DAMAGE_TYPE type;
    [SerializeField]
    private int attacksDone = 1;
    /// <summary>
    /// With the default threshold of 1, a count of 0 or a missing entry stays locked, and a count
    /// of 1 or more unlocks.
    /// </summary>
    public override bool Unlocked(StatsContainer currentStats)
    {
        return CalculteValue(currentStats) >= attacksDone;
    }

    public override int GetUnlockValue()
    {
        return attacksDone;
    }

    public override int GetCurrentValue(StatsContainer currentStats)
    {
        return CalculteValue(currentStats);
    }

    /// <summary>
    /// Only the physical and energetic damage types have requirement text, and every other type
    /// gives an empty string.
    /// </summary>
    public override string GetUnlockRequirement()
    {
        switch (type)
        {
            case DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL:
                return I2LocalizationManager.Format(ScriptLocalization.Canticle.CanticleObjectivePerfPhysAtk, attacksDone);
            case DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC:
                return I2LocalizationManager.Format(ScriptLocalization.Canticle.CanticleObjectivePerfEnerAtk, attacksDone);
        }

        return string.Empty;
    }

    /// <summary>
    /// A damage type that attacksDone has no entry for counts as zero attacks instead of failing
    /// the lookup.
    /// </summary>
    private int CalculteValue(StatsContainer currentStats)
    {
        var value = 0;

        if (currentStats.attacksDone.ContainsKey(type))
        {
            value = currentStats.attacksDone[type];
        }

        return value;
    }
}
