using System;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

/// <summary>
/// Statistics of one player over a mission, then summed over the campaign with +. While
/// listening it counts the turns, attacks, kills and losses of its player's side; the time and
/// clicks are counted by Update, the other values by the Add methods.
/// </summary>
[Serializable]
public class StatsContainer
{
    public int clicks;
    public float steps;
    public int discoveredRooms;
    public int playedTurns;
    public int attacks;
    public int damages;
    public int pvLost;
    public int deaths;
    public int kills;

    /// <summary>
    /// Seconds spent in missions.
    /// </summary>
    public float battleTime;

    /// <summary>
    /// Kind of every enemy killed, once per kill.
    /// </summary>
    public List<EntityDataBase.TYPE> necronsKilled = new List<EntityDataBase.TYPE>();

    /// <summary>
    /// Attacks made, by damage kind.
    /// </summary>
    public Dictionary<DamageConstant.DAMAGE_TYPE, int> attacksDone = new Dictionary<DamageConstant.DAMAGE_TYPE, int>();

    [NonSerialized]
    private Player player;

    [NonSerialized]
    private bool listening;

    // -----------------------------------------------------------------------------------------------------------------
    // --- Listening

    /// <summary>
    /// The player whose side the statistics follow.
    /// </summary>
    public void SetPlayer(Player player)
    {
        this.player = player;
    }

    public Player GetPlayer()
    {
        return player;
    }

    public void StartListen()
    {
        if (listening)
        {
            return;
        }

        TaskINodeSkillableKill.OnExecute += OnKill;
        TaskNodeBattleTurnBegin.OnExecute += OnTurnBegin;
        TaskINodeSkillableAttackEnded.OnExecute += OnAttackEnded;
        listening = true;
    }

    public void EndListen()
    {
        if (!listening)
        {
            return;
        }

        TaskINodeSkillableKill.OnExecute -= OnKill;
        TaskNodeBattleTurnBegin.OnExecute -= OnTurnBegin;
        TaskINodeSkillableAttackEnded.OnExecute -= OnAttackEnded;
        listening = false;
    }

    /// <summary>
    /// Called every frame while the mission runs: adds the frame's time and counts a click when
    /// the left mouse button goes down.
    /// </summary>
    public void Update()
    {
        battleTime += Time.deltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            clicks++;
        }
    }

    /// <summary>
    /// A unit of this player's side dying counts as a death; any other unit as a kill, with its
    /// kind recorded.
    /// </summary>
    private void OnKill(IHitInfo hitInfo)
    {
        if (hitInfo == null || hitInfo.GetInfo() == null)
        {
            return;
        }

        INodeDestroyable target = hitInfo.GetInfo().GetTarget();
        if (target == null)
        {
            return;
        }

        if (IsOwnUnit(target))
        {
            AddDeath();
            return;
        }

        kills++;
        INodeControllable controllable = target as INodeControllable;
        if (controllable != null && controllable.GetEntity() != null)
        {
            necronsKilled.Add(controllable.GetEntity().GetEntityType());
        }
    }

    /// <summary>
    /// Each turn this player's side begins in battle counts as played.
    /// </summary>
    private void OnTurnBegin(NodePlayer nodePlayer)
    {
        if (IsOwnUnit(nodePlayer))
        {
            AddPlayedTurn();
        }
    }

    /// <summary>
    /// An attack of a unit of this player's side counts with the damage kind of its skill.
    /// </summary>
    private void OnAttackEnded(INodeSkillable attacker, ISkill skill)
    {
        if (skill != null && IsOwnUnit(attacker))
        {
            AddAttack(skill.GetDamageType());
        }
    }

    private bool IsOwnUnit(object node)
    {
        INodePlayer owned = node as INodePlayer;
        if (player == null || owned == null)
        {
            return false;
        }

        return owned.GetPlayer() == player;
    }

    // -----------------------------------------------------------------------------------------------------------------
    // --- Recording

    public void AddSteps(float distance)
    {
        if (distance > 0f)
        {
            steps += distance;
        }
    }

    public void AddDiscoveredRoom()
    {
        discoveredRooms++;
    }

    public void AddPlayedTurn()
    {
        playedTurns++;
    }

    /// <summary>
    /// One attack of that damage kind.
    /// </summary>
    public void AddAttack(DamageConstant.DAMAGE_TYPE damageType)
    {
        attacks++;
        int count;
        attacksDone.TryGetValue(damageType, out count);
        attacksDone[damageType] = count + 1;
    }

    public void AddDamages(int value)
    {
        if (value > 0)
        {
            damages += value;
        }
    }

    public void AddPvLost(int value)
    {
        if (value > 0)
        {
            pvLost += value;
        }
    }

    public void AddDeath()
    {
        deaths++;
    }

    /// <summary>
    /// Writes every value to the log.
    /// </summary>
    public void LogStats()
    {
        Debug.Log(ToString());
    }

    public override string ToString()
    {
        return string.Format("Stats: clicks {0}, steps {1:0.#}, rooms {2}, turns {3}, attacks {4}, damages {5}, pv lost {6}, deaths {7}, kills {8}, time {9:0.#}s",
            clicks, steps, discoveredRooms, playedTurns, attacks, damages, pvLost, deaths, kills, battleTime);
    }

    // -----------------------------------------------------------------------------------------------------------------
    // --- Combining

    /// <summary>
    /// Statistics with plausible random values, for resolving a mission without playing it.
    /// </summary>
    public static StatsContainer GetRandom()
    {
        StatsContainer stats = new StatsContainer();
        stats.clicks = UnityEngine.Random.Range(100, 1000);
        stats.steps = UnityEngine.Random.Range(50f, 500f);
        stats.discoveredRooms = UnityEngine.Random.Range(3, 15);
        stats.playedTurns = UnityEngine.Random.Range(5, 40);
        stats.damages = UnityEngine.Random.Range(10, 200);
        stats.pvLost = UnityEngine.Random.Range(0, 100);
        stats.deaths = UnityEngine.Random.Range(0, 4);
        stats.battleTime = UnityEngine.Random.Range(600f, 3600f);

        int physical = UnityEngine.Random.Range(5, 30);
        int energetic = UnityEngine.Random.Range(5, 30);
        stats.attacksDone[DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL] = physical;
        stats.attacksDone[DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC] = energetic;
        stats.attacks = physical + energetic;
        return stats;
    }

    /// <summary>
    /// Sum of both; either side may be null. The result is a new object that listens to nothing.
    /// </summary>
    public static StatsContainer operator +(StatsContainer a, StatsContainer b)
    {
        StatsContainer result = new StatsContainer();
        result.AddFrom(a);
        result.AddFrom(b);
        return result;
    }

    private void AddFrom(StatsContainer other)
    {
        if (other == null)
        {
            return;
        }

        clicks += other.clicks;
        steps += other.steps;
        discoveredRooms += other.discoveredRooms;
        playedTurns += other.playedTurns;
        attacks += other.attacks;
        damages += other.damages;
        pvLost += other.pvLost;
        deaths += other.deaths;
        kills += other.kills;
        battleTime += other.battleTime;

        if (other.necronsKilled != null)
        {
            necronsKilled.AddRange(other.necronsKilled);
        }

        if (other.attacksDone != null)
        {
            foreach (KeyValuePair<DamageConstant.DAMAGE_TYPE, int> pair in other.attacksDone)
            {
                int count;
                attacksDone.TryGetValue(pair.Key, out count);
                attacksDone[pair.Key] = count + pair.Value;
            }
        }

        if (player == null)
        {
            player = other.player;
        }
    }
}
