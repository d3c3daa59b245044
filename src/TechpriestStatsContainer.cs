using System;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

/// <summary>
/// Lifetime statistics of one techpriest, shown on its sheet. While listening to its node it
/// counts the enemies that node kills, its own deaths and the attacks it dodges; the other values
/// are recorded by the Add methods.
/// </summary>
[Serializable]
public class TechpriestStatsContainer
{
    public int statDamageDealt;
    public int statCriticalAttacks;
    public int statEnemiesKilled;
    public int statFoot;
    public int statDamageSuffered;
    public int statDeath;
    public int statCPExtracted;
    public int statEnemiesScanned;
    public int statDodgeAttack;
    public int statArmorBroken;
    public int statDeployments;
    public int statAugmentEquiped;
    public int statPointsRepaired;

    /// <summary>
    /// Distance walked that does not yet make a whole step of statFoot.
    /// </summary>
    [UnityEngine.SerializeField]
    private float footRemainder;

    [NonSerialized]
    private INode node;

    // -----------------------------------------------------------------------------------------------------------------
    // --- Listening

    /// <summary>
    /// Follows that node; a node followed before is dropped first.
    /// </summary>
    public void Listen(INode node)
    {
        Unlisten();
        if (node == null)
        {
            return;
        }

        this.node = node;
        TaskINodeSkillableKill.OnExecute += OnKill;
        TaskINodeSkillableHit.OnExecute += OnHit;
        TaskINodePushBack.OnExecute += OnHit;
    }

    public void Unlisten()
    {
        if (node == null)
        {
            return;
        }

        TaskINodeSkillableKill.OnExecute -= OnKill;
        TaskINodeSkillableHit.OnExecute -= OnHit;
        TaskINodePushBack.OnExecute -= OnHit;
        node = null;
    }

    private void OnKill(IHitInfo hitInfo)
    {
        if (node == null || hitInfo == null || hitInfo.GetInfo() == null)
        {
            return;
        }

        object target = hitInfo.GetInfo().GetTarget();
        object source = hitInfo.GetInfo().GetSource();
        if (ReferenceEquals(target, node))
        {
            statDeath++;
        }
        else if (ReferenceEquals(source, node))
        {
            statEnemiesKilled++;
        }
    }

    /// <summary>
    /// A hit on this node that missed is a dodge.
    /// </summary>
    private void OnHit(IHitInfo hitInfo)
    {
        if (!hitInfo.HasHit() && ReferenceEquals(hitInfo.GetInfo().GetTarget(), node))
        {
            AddDodgeAttack();
        }
    }

    // -----------------------------------------------------------------------------------------------------------------
    // --- Recording

    public void AddDeployment()
    {
        statDeployments++;
    }

    public void AddAugmentEquipped()
    {
        statAugmentEquiped++;
    }

    public void AddDamageDealt(int value)
    {
        if (value > 0)
        {
            statDamageDealt += value;
        }
    }

    public void AddCriticalAttack()
    {
        statCriticalAttacks++;
    }

    /// <summary>
    /// Adds walked distance; statFoot grows by whole units, the rest is kept for the next call.
    /// </summary>
    public void AddFoot(float distance)
    {
        if (distance <= 0f)
        {
            return;
        }

        footRemainder += distance;
        int whole = (int) footRemainder;
        statFoot += whole;
        footRemainder -= whole;
    }

    public void AddDamageSuffered(int value)
    {
        if (value > 0)
        {
            statDamageSuffered += value;
        }
    }

    public void AddCPExtracted(int value)
    {
        if (value > 0)
        {
            statCPExtracted += value;
        }
    }

    public void AddEnemyScanned()
    {
        statEnemiesScanned++;
    }

    public void AddDodgeAttack()
    {
        statDodgeAttack++;
    }

    public void AddArmorBroken(int value)
    {
        if (value > 0)
        {
            statArmorBroken += value;
        }
    }

    public void AddPointsRepaired(int value)
    {
        if (value > 0)
        {
            statPointsRepaired += value;
        }
    }
}
