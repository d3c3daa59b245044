using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Mechanicus;
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.UI;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using TaskBattleTurnPlayAi = Mechanicus.Dungeon.TaskBattleTurnPlayAi;
using ZenveVik.Utils;

namespace Game.Tests
{
    /// <summary>
    /// The minds of the enemy units: behaviour trees made of the game's own tasks (gather the target actions, select
    /// one, act with a skill), as the unit's tree asset holds them, run on units of a small battle.
    /// </summary>
    public class AiTests : EngineTest, System.IDisposable
    {
        readonly ITestOutputHelper output;
        readonly BattleBuilder battle;
        readonly TechpriestDataBase techpriest;

        // The tree's variables: the target actions found, the one selected.
        readonly SharedListTargetAction targets = new SharedListTargetAction { Name = "Targets" };
        readonly SharedTargetAction selected = new SharedTargetAction { Name = "Selected" };

        public AiTests(ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
            techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", health: 8, initiative: 9));
        }

        public new void Dispose()
        {
            foreach (string error in battle.Errors.Distinct())
                output.WriteLine(error);
            battle.Dispose();
            base.Dispose();
        }

        /// <summary>A ranged attack of the unit, its base attack: a hostile unit up to max squares away takes the damage.</summary>
        static Skill Gauss(float max, int damage = 3)
        {
            return BattleBuilder.AttackSkill("Gauss", max, damage, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                BattleBuilder.Tags(SkillBehaviourTag.TAG.BASE_ATTACK));
        }

        /// <summary>A cone attack of the unit, a flamer: every unit within the angle, up to max squares away, friend or foe.</summary>
        static Skill Cone(float angle, float max)
        {
            Skill skill = Gauss(max);
            skill.Get<SkillBehaviourTarget>().GetDefaultInfo()
                .Set("areaRange", new AreaRangeCone().Set("angle", angle).SetRange(new ValueRangeFloat(1f, max)))
                .Set("relations", new List<Faction.RELATION_TYPE> { Faction.RELATION_TYPE.HOSTILE, Faction.RELATION_TYPE.SAME });
            return skill;
        }

        static SkitariiVanguardDataBase Vanguard(string name, int health)
        {
            return BattleBuilder.UnitData<SkitariiVanguardDataBase>(name, health, 6, 3);
        }

        /// <summary>A necron warrior of the room: 8 health, the last to play, a move of 3, no damage bonus of its own.</summary>
        NecronDataBase Warrior(string name, int x, int z, params Skill[] skills)
        {
            return battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>(name, 8, 1, 3, 0, skills), x, z);
        }

        /// <summary>The squad (the techpriest and vanguards) is deployed on the cells and the battle starts: the techpriest plays first.</summary>
        void Start(params (EntityControllableDataBase data, int x, int z)[] squad)
        {
            foreach (var unit in squad)
                if (unit.data != techpriest)
                    battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>((SkitariiVanguardDataBase) unit.data);
            battle.Launch();
            foreach (var unit in squad)
                battle.Deploy(unit.data, unit.x, unit.z);
            battle.StartBattle();
        }

        /// <summary>The unit's tree made of the tasks, as its tree asset holds them.</summary>
        static BehaviorTree Mind(EntityControllableDataBase unit, Task root)
        {
            BehaviorTree tree = ((Component) BattleBuilder.Unit(unit).Get()).GetComponent<BehaviorTree>();
            tree.RootTask = root;
            return tree;
        }

        /// <summary>Gives the unit its mind and runs it until it has answered.</summary>
        TaskStatus Think(EntityControllableDataBase unit, Task root)
        {
            BehaviorTree tree = Mind(unit, root);
            tree.EnableBehavior();
            BattleBuilder.Until(() => !tree.IsRunning, 300);
            return tree.ExecutionStatus;
        }

        static Task Selector(params Task[] children)
        {
            Selector selector = new Selector();
            foreach (Task child in children)
                selector.AddChild(child);
            return selector;
        }

        static Task Sequence(params Task[] children)
        {
            Sequence sequence = new Sequence();
            foreach (Task child in children)
                sequence.AddChild(child);
            return sequence;
        }

        /// <summary>The units the target actions found aim at.</summary>
        List<INode> Found()
        {
            return targets.Value.Select(action => action.GetTarget()).ToList();
        }

        [Fact]
        public void OnItsTurnTheEnemyRunsItsTreeAttacksAndEndsItsTurn()
        {
            NecronDataBase warrior = Warrior("Warrior", 4, 1, skills: Gauss(5f));
            Start((techpriest, 0, 0));
            INodeControllable self = BattleBuilder.Unit(warrior);
            BehaviorTree tree = Mind(warrior, Selector(
                Sequence(
                    new GetTargetsInRangeSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets },
                    new SelectClosestTarget { sharedTargetActions = targets, sharedTargetActionSelected = selected },
                    new ActionSkillAttack { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetAction = selected },
                    new ActionINodeControllableEndTurn()),
                new ActionINodeControllableEndTurn()));
            Assert.Same(BattleBuilder.Unit(techpriest), battle.Current);
            Assert.False(tree.IsRunning);

            // The player ends the techpriest's turn: the warrior's turn is played by its tree.
            BattleBuilder.Click(UIManager.GetUI<UIBtnEndTurn>());
            Assert.True(BattleBuilder.Until(() => tree.IsRunning && battle.Current == self));
            Assert.IsType<TaskBattleTurnPlayAi>(CurrentTask());
            EngineLoop.Run(30);
            BattleBuilder.PlayStrike(self);

            Assert.Equal(TaskStatus.Success, tree.ExecutionStatus);
            Assert.Equal(5, ((INodeDestroyable) BattleBuilder.Unit(techpriest)).GetLife().Get(EntityLife.TYPE.HEALTH));
            Assert.Equal(2, battle.Turns.GetTurnNumber());
            Assert.Same(BattleBuilder.Unit(techpriest), battle.Current);
        }

        [Fact]
        public void GatherGivesTheEnemiesInReachAndThoseAMoveBringsInReach()
        {
            SkitariiVanguardDataBase vanguard = Vanguard("Vanguard", 10);
            NecronDataBase warrior = Warrior("Warrior", 5, 0, skills: Gauss(4.5f));
            Warrior("Other", 6, 1);
            Start((techpriest, 0, 0), (vanguard, 1, 1));

            // From where it stands only the vanguard is in reach; its ally is never a target.
            Assert.Equal(TaskStatus.Success, Think(warrior, new GetTargetsInRangeSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets }));
            Assert.Equal(new INode[] { BattleBuilder.Unit(vanguard) }, Found());
            Assert.Null(targets.Value[0].Destination);

            // A move of up to 3 squares brings the techpriest in reach too: each action walks to a free cell in move
            // range from which its target is in reach.
            Assert.Equal(TaskStatus.Success, Think(warrior, new GetTargetsInRangeWithMoveSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets }));
            Assert.Equal(new HashSet<INode> { BattleBuilder.Unit(vanguard), BattleBuilder.Unit(techpriest) }, new HashSet<INode>(Found()));
            INodeControllable self = BattleBuilder.Unit(warrior);
            foreach (TargetAction action in targets.Value)
            {
                Assert.InRange(action.Destination.totalDistance, 0f, 3f);
                Assert.True(SearchNodeConstraints.CanGoOnGridNode(self, action.Destination.node) || action.Destination.node == self.GridNode);
                Assert.InRange(Vector3.Distance(action.Destination.node.Position, action.GetTarget().Position), 1f, 4.5f);
            }
        }

        [Fact]
        public void SelectPicksTheTargetItsRuleNames()
        {
            SkitariiVanguardDataBase strong = Vanguard("Strong", 12);
            SkitariiVanguardDataBase weak = Vanguard("Weak", 6);
            NecronDataBase warrior = Warrior("Warrior", 0, 4, skills: Gauss(6f));
            Start((techpriest, 0, 0), (strong, 1, 1), (weak, 1, 0));
            // The techpriest walks away from the others: (0, 0) to (3, 0).
            battle.ClickCell(3, 0);
            battle.ClickCell(3, 0);
            BattleBuilder.Settle();
            Assert.Equal(BattleBuilder.Cell(3, 0), BattleBuilder.Unit(techpriest).Position);

            Assert.Same(BattleBuilder.Unit(strong), Pick(warrior, new SelectClosestTarget()));
            Assert.Same(BattleBuilder.Unit(techpriest), Pick(warrior, new SelectFurthestTarget()));
            Assert.Same(BattleBuilder.Unit(weak), Pick(warrior, new SelectLowestLifeTarget()));
            Assert.Same(BattleBuilder.Unit(strong), Pick(warrior, new SelectHighestLifeTarget()));
            Assert.Same(BattleBuilder.Unit(techpriest), Pick(warrior, new SelectLoneliestTarget()));
        }

        [Fact]
        public void AttackUsesTheSkillOnTheSelectedTargetThroughTheSkillPipeline()
        {
            SkitariiVanguardDataBase vanguard = Vanguard("Vanguard", 10);
            NecronDataBase warrior = Warrior("Warrior", 4, 1, skills: Gauss(4f));
            Start((techpriest, 0, 0), (vanguard, 1, 1));
            INodeControllable self = BattleBuilder.Unit(warrior);
            Task attack = Sequence(
                new GetTargetsInRangeSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets },
                new SelectClosestTarget { sharedTargetActions = targets, sharedTargetActionSelected = selected },
                new ActionSkillAttack { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetAction = selected });

            BehaviorTree tree = Mind(warrior, attack);
            tree.EnableBehavior();
            EngineLoop.Run(30);
            Assert.True(tree.IsRunning);
            BattleBuilder.PlayStrike(self);
            Assert.False(tree.IsRunning);

            Assert.Equal(TaskStatus.Success, tree.ExecutionStatus);
            Assert.Equal(7, ((INodeDestroyable) BattleBuilder.Unit(vanguard)).GetLife().Get(EntityLife.TYPE.HEALTH));
            Assert.Equal(8, ((INodeDestroyable) BattleBuilder.Unit(techpriest)).GetLife().Get(EntityLife.TYPE.HEALTH));

            // The unit's action is spent: the attack fails and strikes no more.
            Assert.Equal(TaskStatus.Failure, Think(warrior, attack));
            Assert.Equal(7, ((INodeDestroyable) BattleBuilder.Unit(vanguard)).GetLife().Get(EntityLife.TYPE.HEALTH));
        }

        // A cone attack looks around the unit and keeps the way that takes in the most enemies; a way with an ally in
        // it is never taken.
        [Fact]
        public void ConeGatherKeepsTheWayWithTheMostEnemiesAndNoAlly()
        {
            SkitariiVanguardDataBase near = Vanguard("Near", 10);
            SkitariiVanguardDataBase aside = Vanguard("Aside", 10);
            NecronDataBase above = Warrior("Above", 0, 4, skills: Cone(60f, 4.5f));
            NecronDataBase right = Warrior("Right", 4, 0, skills: Cone(60f, 4.5f));
            // An ally of the warriors on the line from the right one to the techpriest.
            Warrior("Ally", 3, 0);
            Start((techpriest, 0, 0), (near, 1, 0), (aside, 1, 1));

            Assert.Equal(TaskStatus.Success, Think(above, new GetTargetsInRangeSkillCone { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets }));
            Assert.Equal(Units(techpriest, near, aside), ConeTargets());

            Assert.Equal(TaskStatus.Success, Think(right, new GetTargetsInRangeSkillCone { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets }));
            Assert.Equal(Units(aside), ConeTargets());
        }

        HashSet<INode> ConeTargets()
        {
            TargetAction cone = Assert.Single(targets.Value);
            return new HashSet<INode>(cone.TargetInfos.Select(info => (INode) info.GetTarget()));
        }

        // With no target in reach, the unit walks towards the nearest enemy, or the nearest ally, as far as its move
        // allows this turn; a hidden enemy is not walked to.
        [Fact]
        public void MoveGatherWalksTowardsTheEnemyOrTheAllyAsFarAsTheMoveAllows()
        {
            NecronDataBase warrior = Warrior("Warrior", 7, 7, skills: Gauss(2f));
            NecronDataBase other = Warrior("Other", 3, 7);
            Start((techpriest, 0, 0));

            Assert.Equal(TaskStatus.Success, Think(warrior, new GetTargetsWithMoveNone { sharedTargetActions = targets }));
            TargetAction towardsEnemy = Assert.Single(targets.Value);
            Assert.Same(BattleBuilder.Unit(techpriest), towardsEnemy.GetTarget());
            Assert.Null(towardsEnemy.Skill);
            Assert.Equal(BattleBuilder.Cell(5, 5), towardsEnemy.Path.GetLast().Position);

            Assert.Equal(TaskStatus.Success, Think(warrior, new GetAllyTargetsWithMoveNone { sharedTargetActions = targets }));
            TargetAction towardsAlly = Assert.Single(targets.Value);
            Assert.Same(BattleBuilder.Unit(other), towardsAlly.GetTarget());
            Assert.Equal(BattleBuilder.Cell(4, 7), towardsAlly.Path.GetLast().Position);

            BattleBuilder.Run(new TaskINodeBuffableAdd((INodeBuffable) BattleBuilder.Unit(techpriest), new BuffSicarianInfiltratorStealth { nbTurn = 2 }));
            Assert.Equal(TaskStatus.Failure, Think(warrior, new GetTargetsWithMoveNone { sharedTargetActions = targets }));
        }

        // A unit too close to a techpriest runs to the cell of its move farthest from it; with none near, it stays.
        [Fact]
        public void EscapeRunsToTheCellFarthestFromTheTechpriestOnlyWhenOneIsNear()
        {
            NecronDataBase warrior = Warrior("Warrior", 1, 2);
            NecronDataBase calm = Warrior("Calm", 7, 7);
            Start((techpriest, 0, 0));
            INodeControllable self = BattleBuilder.Unit(warrior);

            Assert.Equal(TaskStatus.Success, Think(warrior, Sequence(
                new GetTargetsInMoveRange { sharedTargetActions = targets },
                new SelectEscapeTechpriestTarget { maxRange = 5, sharedTargetActions = targets, sharedTargetActionSelected = selected },
                new ActionSkillMove { skillTag = SkillBehaviourTag.TAG.MOVE, sharedTargetAction = selected })));
            Assert.Equal(BattleBuilder.Cell(1, 5), self.Position);
            Assert.Same(battle.GridNode(1, 5), self.GridNode);

            Assert.Equal(TaskStatus.Failure, Think(calm, Sequence(
                new GetTargetsInMoveRange { sharedTargetActions = targets },
                new SelectEscapeTechpriestTarget { maxRange = 5, sharedTargetActions = targets, sharedTargetActionSelected = selected })));
            Assert.Null(selected.Value);
            Assert.Equal(BattleBuilder.Cell(7, 7), BattleBuilder.Unit(calm).Position);
        }

        // The conditions of a tree: whether the target chosen is still in reach from where the unit stands, whether the
        // unit carries a buff (or not).
        [Fact]
        public void ConditionsAnswerForTheChosenTargetsReachAndTheUnitsBuffs()
        {
            NecronDataBase warrior = Warrior("Warrior", 0, 4, skills: Gauss(4f));
            Start((techpriest, 0, 0));
            Assert.Equal(TaskStatus.Success, Think(warrior, Sequence(
                new GetTargetsInRangeSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets },
                new SelectClosestTarget { sharedTargetActions = targets, sharedTargetActionSelected = selected },
                new HasTargetInRange { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActionSelected = selected })));

            // The techpriest walks out of reach: (0, 0) to (3, 0), 5 squares from the warrior.
            battle.ClickCell(3, 0);
            battle.ClickCell(3, 0);
            BattleBuilder.Settle();
            Assert.Equal(TaskStatus.Failure, Think(warrior, new HasTargetInRange { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActionSelected = selected }));

            Assert.Equal(TaskStatus.Failure, Think(warrior, new HasBuffStealth()));
            Assert.Equal(TaskStatus.Success, Think(warrior, new HasBuffStealth { hasNot = true }));
            BattleBuilder.Run(new TaskINodeBuffableAdd((INodeBuffable) BattleBuilder.Unit(warrior), new BuffSicarianInfiltratorStealth { nbTurn = 2 }));
            Assert.Equal(TaskStatus.Success, Think(warrior, new HasBuffStealth()));
            Assert.Equal(TaskStatus.Failure, Think(warrior, new HasBuffStealth { hasNot = true }));
        }

        // A hacker gathers the archives in reach that still hold points, and takes the richest.
        [Fact]
        public void CollectableGatherGivesTheArchivesInReachAndSelectTakesTheRichest()
        {
            XenariteTechpriestDataBase hacker = BattleBuilder.UnitData<XenariteTechpriestDataBase>("Hacker", 8, 1, 3, 0, Gauss(3f));
            hacker.info = BattleBuilder.Asset<TechpriestInfo>("Look");
            Start((techpriest, 0, 0));
            battle.SpawnEnemy<NodeXenariteTechpriest>(new XenariteTechpriest(), hacker, 4, 4);
            NodeTacticalPointNecronArchive poor = Archive(4, 6, 1);
            NodeTacticalPointNecronArchive rich = Archive(6, 4, 3);
            Archive(4, 2, 0);
            Archive(7, 7, 5);
            // The room is scanned again once the archives stand in it.
            BattleBuilder.Run(new TaskGridManagerScan(battle.Grids));

            Assert.Equal(TaskStatus.Success, Think(hacker, Sequence(
                new GetTargetsCollectableInRangeSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets },
                new SelectBestCollectableTarget { sharedTargetActions = targets, sharedTargetActionSelected = selected })));

            Assert.Equal(new HashSet<INode> { poor, rich }, new HashSet<INode>(Found()));
            Assert.Same(rich, selected.Value.GetTarget());
        }

        /// <summary>A necron archive of the room holding cognition points, on the cell.</summary>
        static NodeTacticalPointNecronArchive Archive(int x, int z, int points)
        {
            GameObject go = new GameObject("Archive");
            go.SetActive(false);
            go.transform.position = BattleBuilder.Cell(x, z);
            go.AddComponent<Node>();
            NodeTacticalPointNecronArchive archive = go.AddComponent<NodeTacticalPointNecronArchive>();
            archive.data.tacticalPoint = points;
            go.SetActive(true);
            BattleBuilder.Run(new TaskObjectInitialize(go));
            return archive;
        }

        HashSet<INode> Units(params EntityControllableDataBase[] units)
        {
            return new HashSet<INode>(units.Select(unit => (INode) BattleBuilder.Unit(unit)));
        }

        /// <summary>The unit gathers the enemies in reach of its attack, then the select task picks one.</summary>
        INode Pick(EntityControllableDataBase unit, SelectTarget select)
        {
            select.sharedTargetActions = targets;
            select.sharedTargetActionSelected = selected;
            Assert.Equal(TaskStatus.Success, Think(unit, Sequence(new GetTargetsInRangeSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets }, select)));
            return selected.Value.GetTarget();
        }
    }
}
