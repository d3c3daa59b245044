/*
 * Behavior Designer task nodes that let the dungeon AI pick and carry out unit actions. The action
 * nodes follow one pattern: CheckTask decides whether to return early, and otherwise ExecuteTask
 * starts a coroutine and the node reports Running. Most coroutines wait on BlackboxManager.Execute
 * with a task object built from the acting node and its skill. The conditional nodes resolve the
 * acting unit or player in OnStart and then test buffs, boss activation flags, weapon state,
 * revive counts or turn ownership. GetActiveINodeControllable fills a shared list of unit
 * GameObjects for the tree to go through.
 */
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;
using UnityEngine.Serialization;
using ZenveVik.AssetLibrary;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Data.Level;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    /// <summary>
    /// Aims a skill straight at the shared target but always extends the shot to the skill's
    /// maximum range, then hands back an execute task holding the targets found by a prepare task.
    /// </summary>
    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillSolarAtomiser : ActionSkillAttack
    {
        public ActionSkillSolarAtomiser()
        {
        }

        /// <summary>
        /// Builds the attack task from the current skill and waits for BlackboxManager to finish
        /// running it, with this node as the owner.
        /// </summary>
        protected override IEnumerator Task()
        {
            var task = GetTask(skill);
            yield return BlackboxManager.Execute(task, this);
        }

        protected override ITaskNodeSkillableSkillAttack GetTask(ISkill iSkill)
        {
            var tg = sharedTargetAction.Value;
            // Offset from the caster's center to the target's center, used only for its direction.
            Vector3 destination = tg.TargetDestroyableInfo.GetTarget().GetCenterPosition() - nodeSkillable.GetCenterPosition();
            SkillBehaviourTargetInfo info = skill.Get<SkillBehaviourTarget>().GetDefaultInfo();
            float maxRange = info.GetAreaRange().GetRange().Max;
            // Rescales the direction to the maximum range, so target distance does not matter. For
            // example, a target 3 units away along x with a max range of 8 gives an offset of (8,
            // 0, 0). If the two centers coincide, Unity's normalized returns a zero vector, so the
            // destination becomes the caster's own center.
            destination = destination.normalized * maxRange;
            // Turns the offset back into a world position measured from the caster's center.
            destination = nodeSkillable.GetCenterPosition() + destination;

            TaskSkillSolarAtomiserPrepare task = new TaskSkillSolarAtomiserPrepare(nodeSkillable, skill);
            // Called on the prepare task before its target infos are read below; the out origin
            // and the blocked set are not used by this method.
            task.GetTargets(destination, out Vector3 ouOrigin, out HashSet<INodeDestroyable> outTargetsBlocked);

            // The execute task is a separate object, so the prepare task's targets must be copied
            // over one by one.
            TaskSkillSolarAtomiserExecute task_exe = new TaskSkillSolarAtomiserExecute(nodeSkillable, skill);
            foreach (var targetInfo in task.GetTargetInfos())
            {
                task_exe.AddTargetInfo(targetInfo);
            }
            // The execute task gets the same range-clamped destination that the prepare task
            // searched with.
            task_exe.SetDestination(destination);
            return task_exe;
        }

        /// <summary>
        /// Fails early when there is no shared target, because GetTask reads
        /// sharedTargetAction.Value without checking it. Otherwise it builds a throwaway task only
        /// to ask CanExecute.
        /// </summary>
        protected override bool IsFailure()
        {
            if (sharedTargetAction == null || sharedTargetAction.Value == null)
            {
                return true;
            }
            var task = GetTask(skill);
            // A null task or one that cannot execute both count as failure; only a task that can
            // execute lets the node go on.
            if (task == null || task.CanExecute() == false)
            {
                return true;
            }
            return false;
        }
    }

    
    /// <summary>
    /// Lets a dedicated prepare task search for targets and lock onto the shared target, then
    /// returns the attack task that the prepare task produces.
    /// </summary>
    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillVolkiteBlasterXenos : ActionSkillAttack
    {
        public ActionSkillVolkiteBlasterXenos()
        {
        }

        protected override ITaskNodeSkillableSkillAttack GetTask(ISkill iSkill)
        {
            var targetInfo = sharedTargetAction.Value.TargetDestroyableInfo;
            TaskSkillVolkiteBlasterXenosPrepare task1 = new TaskSkillVolkiteBlasterXenosPrepare(nodeSkillable, skill);
            // Search runs before SelectTarget, so the selection is made among the results of this
            // search.
            task1.Search();
            task1.SelectTarget(targetInfo.GetTarget());
            return task1.GetTask(iSkill);
        }
    }
    
    
    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillXenariteAxeAreaDmgMelee : ActionSkillAttack
    {
        public ActionSkillXenariteAxeAreaDmgMelee()
        {
        }

        /// <summary>
        /// Runs an area search aimed at the shared target's center and copies every target found
        /// into a melee execute task.
        /// </summary>
        protected override ITaskNodeSkillableSkillAttack GetTask(ISkill iSkill)
        {
            var targetInfo = sharedTargetAction.Value.TargetDestroyableInfo;
            // The search uses the default targeting info of the skill's SkillBehaviourTarget.
            TargetDestroyableSearch search = new TargetDestroyableSearch(nodeSkillable, skill.Get<SkillBehaviourTarget>().GetDefaultInfo());
            search.SetLookAt(targetInfo.GetTarget().GetCenterPosition());
            // Keeps the caster out of its own area hit. If the caster is not an INodeDestroyable,
            // the as cast passes null here.
            search.AddExcludedTarget(nodeSkillable as INodeDestroyable);
            search.SearchTarget(true);
            TaskSkillXenariteAxeAreaDmgMeleeExecute task = new TaskSkillXenariteAxeAreaDmgMeleeExecute(nodeSkillable, skill);
            // The task keeps the search object as well as the individual target infos added below.
            task.SetSearch(search);
            foreach (var ti in search.GetTargets())
            {
                task.AddTargetInfo(ti);
            }
            return task;
        }
    }
    
    /// <summary>
    /// Ends the acting controllable's turn by starting a clean end-turn task without waiting for
    /// it.
    /// </summary>
    [TaskCategory("Mechanicus/Character/State")]
    public class ActionINodeControllableEndTurn : ActionINodeSkillable
    {
        public ActionINodeControllableEndTurn()
        {
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus taskStatus = CheckTask();
            // Any status from CheckTask other than the enum's zero value is returned as is; only
            // the zero value goes on to start the coroutine.
            if (taskStatus != 0)
            {
                return taskStatus;
            }

            ExecuteTask(Task());
            return TaskStatus.Running;
        }

        private IEnumerator Task()
        {
            // Marks the node complete before the end-turn task starts. Because StartCleanTask is
            // not awaited, the coroutine ends at once.
            taskCompleted = true;
            BlackboxManager.StartCleanTask(new TaskINodeControllableEndTurn(nodeSkillable as INodeControllable));
            yield break;
        }
    }

    /// <summary>
    /// Puts the acting controllable into focus and waits until the focus task is done.
    /// </summary>
    [TaskCategory("Mechanicus/Character/State")]
    public class ActionINodeControllableFocus : ActionINodeSkillable
    {
        public ActionINodeControllableFocus()
        {
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus taskStatus = CheckTask();
            if (taskStatus != 0)
            {
                return taskStatus;
            }

            ExecuteTask(Task());
            return TaskStatus.Running;
        }

        private IEnumerator Task()
        {
            // The controllable comes from an as cast, so a non-controllable node passes null into
            // the focus task.
            yield return BlackboxManager.Execute(new TaskINodeControllableFocus(nodeSkillable as INodeControllable, true),
                this);
        }

    }

    [TaskCategory("Mechanicus/Character/State")]
    public class ActionINodeControllableForceEndTurn : ActionINodeSkillable
    {
        public ActionINodeControllableForceEndTurn()
        {
        }

        /// <summary>
        /// Ends the turn at once through a game effect and returns Success in the same tick. A node
        /// that is not an INodeControllable also gets Success, with no effect applied.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            if (!(nodeSkillable is INodeControllable nodeControllable))
                return TaskStatus.Success;
            new GameEffectINodeControllableTurnEnd(nodeControllable).Apply();
            return TaskStatus.Success;
        }
    }

    [TaskCategory("Mechanicus/Character/State")]
    public class ActionINodeControllableInit : ActionINodeSkillable
    {
        public ActionINodeControllableInit()
        {
        }

        /// <summary>
        /// Placeholder state node that always succeeds.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }
   
    /// <summary>
    /// Same focus flow as ActionINodeControllableFocus, but acts on the scarab node from the
    /// ActionNodeScarabs base.
    /// </summary>
    [TaskCategory("Mechanicus/Character/State")]
    public class ActionNodeScarabsFocus : ActionNodeScarabs
    {
        public ActionNodeScarabsFocus()
        {
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus taskStatus = CheckTask();
            if (taskStatus != 0)
            {
                return taskStatus;
            }

            ExecuteTask(Task());
            return TaskStatus.Running;
        }

        private IEnumerator Task()
        {
            yield return BlackboxManager.Execute(new TaskINodeControllableFocus(nodeScarab, true),
                this);
        }
    }

    /// <summary>
    /// Runs the Xenarite sprint task for the acting unit and waits for it to finish.
    /// </summary>
    [TaskCategory("Mechanicus/Character/Task")]
    public class ActionTaskUseSprint : ActionINodeSkillable
    {
        public ActionTaskUseSprint()
        {
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus taskStatus = CheckTask();
            if (taskStatus != 0)
            {
                return taskStatus;
            }

            ExecuteTask(Task());
            return TaskStatus.Running;
        }

        private IEnumerator Task()
        {
            var task = new TaskSkillXenariteSprint(nodeSkillable);
            yield return BlackboxManager.Execute(task, this);
        }
    }

    
    /// <summary>
    /// Uses the same CheckTask and ExecuteTask flow, but its coroutine does no work and ends at
    /// once.
    /// </summary>
    [TaskCategory("Mechanicus/State")]
    public class ActionEndTurn : ActionTask
    {
        public ActionEndTurn()
        {
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus taskStatus = CheckTask();
            if (taskStatus != 0)
            {
                return taskStatus;
            }

            ExecuteTask(Task());
            return TaskStatus.Running;
        }
        
        /// <summary>
        /// Empty coroutine; any effect of this node comes from the base class's task handling.
        /// </summary>
        private IEnumerator Task()
        {
            yield break;
        }
    }

    [TaskCategory("Mechanicus/Utils")]
    public class ActionSetBool : Action
    {
        /// <summary>
        /// Shared variable that receives the configured value each time the node runs.
        /// </summary>
        [RequiredField] 
        public SharedBool variable = null;
        [RequiredField] 
        public bool value;

        public ActionSetBool()
        {
        }

        public override TaskStatus OnUpdate()
        {
            // Overwrites the shared bool with the configured value and always succeeds.
            variable.Value = value;
            return TaskStatus.Success;
        }
    }

    [TaskCategory("Mechanicus/Utils")]
    public class ActionSetRandomInt : Action
    {
        /// <summary>
        /// Shared variable that receives a random integer between the two configured bounds.
        /// </summary>
        [RequiredField] public SharedInt variable = null;
        [RequiredField] public int minIncluded;
        [RequiredField] public int maxIncluded;

        public ActionSetRandomInt()
        {
        }

        public override TaskStatus OnUpdate()
        {
            // The int overload of Unity's Random.Range excludes its maximum, so adding 1 makes
            // maxIncluded reachable. For example, minIncluded 1 and maxIncluded 3 call Range(1,
            // 4), which yields 1, 2 or 3.
            variable.Value = UnityEngine.Random.Range(minIncluded, maxIncluded + 1);
            return TaskStatus.Success;
        }
    }

    /// <summary>
    /// Generic buff check on the acting unit. With hasNot false it succeeds when a buff of type T
    /// is present; with hasNot true it succeeds when none is present.
    /// </summary>
    public abstract class HasBuff<T> : ConditionalINodeSkillable where T : Buff
    {
        /// <summary>
        /// Inverts the check, so the node succeeds only when buff T is absent.
        /// </summary>
        public bool hasNot;
        protected INodeBuffable nodeBuffable;

        protected HasBuff()
        {
        }

        public override void OnStart()
        {
            base.OnStart();
            // Stays null when the acting unit does not implement INodeBuffable.
            nodeBuffable = nodeSkillable as INodeBuffable;
        }

        public override TaskStatus OnUpdate()
        {
            // A unit that cannot carry buffs passes in both modes.
            if (nodeBuffable == null)
            {
                return TaskStatus.Success;
            }

            // Outcomes: hasNot false with the buff gives Success, hasNot true without the buff
            // gives Success, and the two other combinations fall through to Failure.
            var hasBuff = nodeBuffable.GetBuffs().Has<T>();
            if (!hasNot)
            {
                if (hasBuff)
                {
                    return TaskStatus.Success;
                }
            }

            if (hasNot && !hasBuff)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }

    /// <summary>
    /// Checks the presence or absence of the Sicarian Infiltrator stealth buff.
    /// </summary>
    [TaskCategory("Mechanicus/Buff/Has")]
    public class HasBuffSicarianInfiltratorStealth : HasBuff<BuffSicarianInfiltratorStealth>
    {
        public HasBuffSicarianInfiltratorStealth()
        {
        }
    }
    /// <summary>
    /// Checks the presence or absence of the generic stealth buff.
    /// </summary>
    [TaskCategory("Mechanicus/Buff/Has")]
    public class HasBuffStealth : HasBuff<BuffStealth>
    {
        public HasBuffStealth()
        {
        }
    }

    /// <summary>
    /// Base for conditionals about a single unit; it finds the unit in OnStart so that subclasses
    /// can read nodeSkillable in OnUpdate.
    /// </summary>
    [TaskCategory("Mechanicus")]
    public abstract class ConditionalINodeSkillable : Conditional
    {
        protected INodeSkillable nodeSkillable;
        /// <summary>
        /// Fallback source for the unit when the tree's own GameObject has no INodeSkillable
        /// component.
        /// </summary>
        public SharedGameObject sharedNodeControllable;

        public bool debug = false;

        protected ConditionalINodeSkillable()
        {
        }

        public override void OnStart()
        {
            base.OnStart();
            // The tree's own GameObject is checked first; the shared GameObject is used only if
            // that lookup returns null and the shared value is set.
            nodeSkillable = gameObject.GetComponent<INodeSkillable>();
            if (nodeSkillable == null && sharedNodeControllable.Value != null)
            {
                nodeSkillable = sharedNodeControllable.Value.GetComponent<INodeSkillable>();
            }
        }

        protected void Debug(string message)
        {
            if (debug == false)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Base for conditionals about a player; it resolves the Player data in OnStart.
    /// </summary>
    [TaskCategory("Mechanicus")]
    public abstract class ConditionalPlayer : Conditional
    {
        public SharedGameObject sharedNodePlayer;
        protected NodePlayer nodePlayer;
        protected Player player;

        protected ConditionalPlayer()
        {
        }

        public override void OnStart()
        {
            base.OnStart();
            // Reaches the player through the NodePlayer component on the shared GameObject and its
            // data field.
            player = sharedNodePlayer.Value.GetComponent<NodePlayer>().data.player;
        }
    }

    [TaskCategory("Mechanicus/State")]
    public class ConditionalSetPlayer : Conditional
    {
        public SharedGameObject sharedNodePlayer;

        public ConditionalSetPlayer()
        {
        }

        public override TaskStatus OnUpdate()
        {
            // Publishes the tree's own GameObject as the shared player node for later player-based
            // nodes.
            sharedNodePlayer.SetValue(gameObject);
            if (((SharedVariable)sharedNodePlayer) == null)
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Success;
        }
    }

    
    /// <summary>
    /// Succeeds only when the acting unit is a C'tan node whose data marks it as activated.
    /// </summary>
    [TaskCategory("Mechanicus/Ctan")]
    public class CtanActivated : ConditionalINodeSkillable
    {
        public CtanActivated()
        {
        }

        public override TaskStatus OnUpdate()
        {
            var ctan = nodeSkillable as NodeNecronCtan;
            if (ctan == null)
            {
                return TaskStatus.Failure;
            }

            if (!ctan.data.isActivated)
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Success;
        }
    }

    [TaskCategory("Mechanicus/Ctan")]
    public class CtanTurnEntityType : ConditionalINodeSkillable
    {
        /// <summary>
        /// Turn-entity type that the current turn entity must match.
        /// </summary>
        [SerializeField] private TurnEntityControllableCtan.TYPE type;

        public CtanTurnEntityType()
        {
        }

        public override TaskStatus OnUpdate()
        {
            // Checks the turn manager's current turn entity, not the acting unit, so this depends
            // only on whose turn it is.
            var turnEntity = BattleManager.TurnManager.GetCurrentTurnEntity();
            var turnEntityCtan = turnEntity as TurnEntityControllableCtan;
            if (turnEntityCtan == null)
            {
                return TaskStatus.Failure;
            }

            if (turnEntityCtan.type != type)
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Success;
        }
    }


    /// <summary>
    /// Succeeds only for a Destroyer node whose weapon is flagged as loaded; any other unit fails.
    /// </summary>
    [TaskCategory("Mechanicus/Targets")]
    public class DestroyerHasWeaponLoaded : ConditionalINodeSkillable
    {
        public DestroyerHasWeaponLoaded()
        {
        }

        public override TaskStatus OnUpdate()
        {
            var destroyer = nodeSkillable as NodeNecronDestroyer;
            if (destroyer == null)
            {
                return TaskStatus.Failure;
            }

            if (destroyer.data.isWeaponLoaded)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
    
    /// <summary>
    /// Heavy Destroyer version of the loaded-weapon check; it is a separate class because it casts
    /// to a different node type.
    /// </summary>
    [TaskCategory("Mechanicus/Targets")]
    public class DestroyerHeavyHasWeaponLoaded : ConditionalINodeSkillable
    {
        public DestroyerHeavyHasWeaponLoaded()
        {
        }

        public override TaskStatus OnUpdate()
        {
            var destroyer = nodeSkillable as NodeNecronDestroyerHeavy;
            if (destroyer == null)
            {
                return TaskStatus.Failure;
            }

            if (destroyer.data.isWeaponLoaded)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Mechanicus/Targets")]
    public class HasFlayedOneBleedingTarget : ConditionalINodeSkillable
    {
        public HasFlayedOneBleedingTarget()
        {
        }

        public override TaskStatus OnUpdate()
        {
            // Walks every active, living enemy of the acting unit's player and succeeds on the
            // first one that carries the Flayed One bleeding buff.
            var targets = SearchINodeDestroyableFactory.GetAllEnemyActiveAlive(nodeSkillable.GetPlayer());
            foreach (var t in targets)
            {
                var nodeBuffable = t as INodeBuffable;
                if (nodeBuffable == null)
                {
                    continue;
                }

                // Needs a non-null lookup result, so a buffable enemy without this buff is
                // skipped.
                if (nodeBuffable.GetBuffs().Get<BuffFlayedOneBleedingTarget>() == null)
                {
                    continue;
                }

                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Mechanicus/Character")]
    public class INodeDestroyableHasRevive : ConditionalINodeSkillable
    {
        /// <summary>
        /// Exact revive count to match; for example, 1 succeeds only after exactly one revive, not
        /// after zero or two.
        /// </summary>
        [SerializeField] private int nbReviveTime;

        public INodeDestroyableHasRevive()
        {
        }

        public override TaskStatus OnUpdate()
        {
            var nodeDestroyable = nodeSkillable as INodeDestroyable;
            if (nodeDestroyable == null)
            {
                return TaskStatus.Failure;
            }

            if (nodeDestroyable.GetRevivedTimes() == nbReviveTime)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Mechanicus/Targets")]
    
    public class LordEkropisActivated : ConditionalINodeSkillable
    {
        public LordEkropisActivated()
        {
        }

        /// <summary>
        /// Ekropis counts as active once it has been hit. Until then it waits while any usable
        /// sarcophagus or living Vargard remains, and it succeeds once none are left.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            var ekropis = nodeSkillable as NodeNecronLordEkropis;
            if (ekropis == null)
            {
                return TaskStatus.Failure;
            }

            // Being hit overrides the other checks and activates at once.
            if (ekropis.data.hasBeenHit)
            {
                return TaskStatus.Success;
            }

            // The first active interactive that can execute and is a sarcophagus keeps the lord
            // inactive.
            foreach (var interactible in SearchINodeInteractiveFactory.GetAllActiveCanExecute())
            {
                var interative = interactible as NodeSarcophagus;
                if (interative == null)
                {
                    continue;
                }

                return TaskStatus.Failure;
            }

            // Vargards are searched among the Necron player's living controllables, not only the
            // lord's allies.
            var player = DungeonManager.GetNecron().GetPlayer();
            var controllables = SearchINodeControllableFactory.GetAllActiveAlive(player);
            foreach (var controllable in controllables)
            {
                var varguard = controllable as NodeNecronVargard;
                if (varguard == null)
                {
                    continue;
                }

                return TaskStatus.Failure;
            }


            return TaskStatus.Success;
        }
    }

    [TaskCategory("Mechanicus/Targets")]
    public class LordMhelobActivated : ConditionalINodeSkillable
    {
        public LordMhelobActivated()
        {
        }

        /// <summary>
        /// Succeeds only for a Mhelob node whose activated flag is set.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            var mhelob = nodeSkillable as NodeNecronLordMhelob;
            if (mhelob == null)
            {
                return TaskStatus.Failure;
            }

            if (mhelob.data.isActivated)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Mechanicus/Neftusk")]
    public class NeftuskInBattlefield : ConditionalINodeSkillable
    {
        public NeftuskInBattlefield()
        {
        }

        public override TaskStatus OnUpdate()
        {
            // Reads whether the Neftusk node's data marks it as in the battlefield and succeeds
            // only then.
            var neftusk = nodeSkillable as NodeNecronLordNeftusk;
            if (!neftusk.data.IsInBattleField)
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Success;
        }
    }

    [TaskCategory("Mechanicus/Targets")]
    public class LordUbjaoActivated : ConditionalINodeSkillable
    {
        public LordUbjaoActivated()
        {
        }

        /// <summary>
        /// Succeeds only for an Ubjao node whose activated flag is set.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            var ubjao = nodeSkillable as NodeNecronLordUbjao;
            if (ubjao == null)
            {
                return TaskStatus.Failure;
            }

            if (ubjao.data.isActivated)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
    
    [TaskCategory("Mechanicus/Character")]
    public class CanPlayINodeControllable : ConditionalINodeSkillable
    {
        public CanPlayINodeControllable()
        {
        }

        /// <summary>
        /// Units that are not controllable pass. A controllable must meet both the CanPlay and the
        /// AiActivated constraints, checked in that order.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            var controllable = nodeSkillable as INodeControllable;
            if (controllable == null)
            {
                return TaskStatus.Success;
            }

            if (!SearchINodeControllableConstraints.CanPlay(controllable))
            {
                return TaskStatus.Failure;
            }

            if (!SearchINodeControllableConstraints.AiActivated(controllable))
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Success;
        }
    }
    
    [TaskCategory("Mechanicus/Character")]
    
    public class GetActiveINodeControllable: ConditionalPlayer
    {
        /// <summary>
        /// Output list of the GameObjects of the units the AI may play this turn.
        /// </summary>
        public SharedGameObjectList sharedActiveNodeControllables = new SharedGameObjectList();

        public GetActiveINodeControllable()
        {
        }

        public override void OnStart()
        {
            base.OnStart();
            // Clears the list at every start so that units from an earlier run are not kept.
            sharedActiveNodeControllables.Value.Clear();
        }
        public override TaskStatus OnUpdate()
        {
            // Gathers the controllables the AI can play for the resolved player, materialised as a
            // list so that the optional ordering can replace it.
            var controllables = SearchINodeControllableFactory.GetAllAiCanPlay(player).ToList();
            var unitOrder = AssetLibrary.Get<DungeonLibrary>().unitOrder;
            if (unitOrder != null)
            {
                // When the dungeon library defines a unit order, the list is replaced with the
                // reordered one; otherwise search order is kept.
                controllables = unitOrder.Order(controllables);
            }

            foreach (var controllable in controllables)
            {
                // Stores each unit's GameObject through Get(), so later nodes can resolve
                // components from it.
                sharedActiveNodeControllables.Value.Add(controllable.Get().gameObject);
            }

            // Failure means there is no unit left to play, so the tree can move on.
            if (sharedActiveNodeControllables.Value == null || sharedActiveNodeControllables.Value.Count == 0)
                return TaskStatus.Failure;
            return TaskStatus.Success;
        }
    }
}
