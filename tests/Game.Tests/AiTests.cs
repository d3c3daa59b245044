using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Mechanicus;
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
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
            techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", health: 12, initiative: 9));
        }

        public new void Dispose()
        {
            foreach (string error in battle.Errors.Distinct())
                output.WriteLine(error);
            battle.Dispose();
            base.Dispose();
        }

        /// <summary>A ranged attack of the unit, hitting a hostile unit from min to max squares away.</summary>
        static Skill Gauss(float min = 1f, float max = 5f, int damage = 3)
        {
            Skill skill = BattleBuilder.Asset<Skill>("Gauss");
            SkillBehaviourTargetInfo reach = new SkillBehaviourTargetInfo(new AreaRangeCircle().SetRange(new ValueRangeFloat(min, max)),
                new List<SkillBehaviourTargetInfoValue> { new SkillBehaviourTargetInfoValue(damage, damage, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL) },
                Faction.RELATION_TYPE.HOSTILE).Set("fovLevel", 5);
            skill.Set("behaviours", new List<ISkillBehaviour>
            {
                new SkillBehaviourType(SkillBehaviourType.TYPE.ACTION),
                new SkillBehaviourTag(SkillBehaviourTag.TAG.BASE_ATTACK),
                new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo> { reach }),
                // The asset holds its task prototypes as serialized objects (the prepare one has no public constructor).
                new SkillBehaviourTask((ITaskNodeSkillable) System.Activator.CreateInstance(typeof(TaskSkillAttackSingleTargetPrepare), true), new TaskSkillAttackSingleTargetExecute())
            });
            return skill;
        }

        NecronDataBase Warrior(string name, int x, int z, int health = 8, params Skill[] skills)
        {
            return battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>(name, health, 1, 3, 2, skills), x, z);
        }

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

        /// <summary>Gives the unit its mind and runs it until it has answered.</summary>
        TaskStatus Think(EntityControllableDataBase unit, Task root)
        {
            BehaviorTree tree = ((Component) BattleBuilder.Unit(unit).Get()).GetComponent<BehaviorTree>();
            tree.RootTask = root;
            tree.EnableBehavior();
            BattleBuilder.Until(() => !tree.IsRunning, 300);
            return tree.ExecutionStatus;
        }

        static Task Sequence(params Task[] children)
        {
            Sequence sequence = new Sequence();
            foreach (Task child in children)
                sequence.AddChild(child);
            return sequence;
        }

        List<INode> Found()
        {
            return targets.Value.Select(action => action.GetTarget()).ToList();
        }

        [Fact]
        public void GatherGivesTheEnemiesInRangeOfTheSkill()
        {
            SkitariiVanguardDataBase vanguard = BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 6, 3);
            NecronDataBase warrior = Warrior("Warrior", 5, 0, skills: Gauss(1f, 4.5f));
            Warrior("Other", 6, 1);
            Start((techpriest, 0, 0), (vanguard, 1, 1));

            Assert.Equal(TaskStatus.Success, Think(warrior, new GetTargetsInRangeSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets }));

            Assert.Equal(new INode[] { BattleBuilder.Unit(vanguard) }, Found());
        }
    }
}
