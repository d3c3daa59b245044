/*
 * Abstract unlock condition for a canticle: subclasses compare a count read from StatsContainer
 * with a target value, and the inspector shows the requirement text.
 */
using Sirenix.OdinInspector;

public abstract class CanticleUnlockObjective
{
    [ShowInInspector, HideLabel]
    private string Description => GetUnlockRequirement();

    public abstract bool Unlocked(StatsContainer currentStats);
    public abstract int GetUnlockValue();
    public abstract int GetCurrentValue(StatsContainer currentStats);
    public abstract string GetUnlockRequirement();
}
