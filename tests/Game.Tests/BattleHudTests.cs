/*
 * Drives the battle interface through timeline steps and clicks, then checks what its elements
 * show. The turn-order test builds a bare interface scene. The skill-bar test runs a full battle
 * through the battle builder. Both tests rely on the constructor's cleared input and its event
 * system. Play appends a step to the blackbox timeline and runs the engine loop until the timeline
 * drains. Field reads private fields by reflection, and SkillBar and Pips use it to reach each
 * skill button's cost container.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZenveVik.GameSystems.Contexts;

namespace Game.Tests
{
    /// <summary>
    /// The battle's interface as the battle's tasks drive it through their timeline steps.
    /// </summary>
    public class BattleHudTests : EngineTest, System.IDisposable
    {
        /// <summary>
        /// Collects the logged messages so a test can assert that no errors were logged. It is
        /// disposed with the test.
        /// </summary>
        readonly LogWatch log = new LogWatch();

        public BattleHudTests()
        {
            InputEvents.Clean();
            GameContextSystem.Load();
            // The pointer events below are built on EventSystem.current, so an event system must
            // exist before either test runs.
            new GameObject("EventSystem").AddComponent<EventSystem>();
        }

        void System.IDisposable.Dispose()
        {
            log.Dispose();
            // Only the skill-bar test sets the battle, so it may be null here.
            battle?.Dispose();
            // Runs the engine test's own cleanup after the log and the battle are released.
            Dispose();
        }

        [Fact]
        public void InitiativeBarFollowsTheTurnOrder()
        {
            DungeonUiScene.Battle(DungeonUiScene.CameraRig(Vector3.zero), 4, 4);
            GameObject ui = DungeonUiScene.UiRoot();
            UITurnEntities bar = DungeonUiScene.Element<UITurnEntities>(ui, b => b
                .Set("prefabTurnEntityInfo", DungeonUiScene.Prefab<UITurnEntityInfo>()));
            DungeonUiScene.UiManager(ui);
            TurnManager turns = BattleManager.TurnManager;
            // The initiatives 3, 9 and 6 are added out of order. The expected order, fast (9),
            // middle (6), slow (3), therefore comes from the turn manager's sorting and not from
            // the order of the Add calls.
            NodeTechpriest slow = Techpriest("Slow"), fast = Techpriest("Fast"), middle = Techpriest("Middle");
            turns.Add(slow, 3);
            turns.Add(fast, 9);
            turns.Add(middle, 6);

            // Deployment: the whole order, no one playing yet, the end of the turn last.
            Play(new StepUITurnEntitiesShow());
            List<UITurnEntityInfo> infos = bar.Wired<List<UITurnEntityInfo>>("infos");
            // The trailing null is the end-of-turn entry, which has no unit behind it.
            Assert.Equal(new INodeControllable[] { fast, middle, slow, null }, infos.Select(i => i.NodeControllable));
            ITurnEntity last = infos.Last().Wired<ITurnEntity>("turnEntity");
            Assert.True(last != null && turns.IsEndTurn(last));
            Assert.DoesNotContain(infos, i => i.Wired<GameObject>("currentMark").activeSelf);

            // Each turn played leaves the bar; the one playing is marked.
            turns.Next();
            Play(new StepUITurnEntitiesRefresh());
            turns.Next();
            Play(new StepUITurnEntitiesRefresh());
            Assert.Equal(new INodeControllable[] { middle, slow, null }, infos.Select(i => i.NodeControllable));
            Assert.Equal(new[] { true, false, false }, infos.Select(i => i.Wired<GameObject>("currentMark").activeSelf));
            Assert.Empty(log.Errors);
        }

        /// <summary>
        /// Set only by the skill-bar test and released in Dispose.
        /// </summary>
        BattleBuilder battle;

        /// <summary>
        /// The slot's buttons of the skill bar, each with the pips of its cost (three hidden ones
        /// per slot, as the bar's prefab holds them).
        /// </summary>
        static List<IBtnEquipment> SkillBar()
        {
            List<IBtnEquipment> slots = UIManager.GetUI<UISkills>().GetComponentsInChildren<IBtnEquipment>(true).ToList();
            foreach (IBtnEquipment slot in slots)
            {
                // The cost pips are children of the button's private cognition container. Padding
                // stops at three children, so a container that already holds three or more is left
                // as it is.
                Transform pips = Field<Transform>(slot.GetGameObject().GetComponent<UISkillButton>(), "cognitionContainer");
                while (pips.childCount < 3)
                {
                    GameObject pip = new GameObject("Pip");
                    pip.transform.SetParent(pips, false);
                    pip.SetActive(false);
                }
            }
            return slots;
        }

        static T Field<T>(object target, string name)
        {
            // GetField with DeclaredOnly sees only the fields declared on that exact type. The
            // loop therefore climbs the base types to find a private field declared on a parent
            // class. The first match, lowest in the hierarchy, wins. A wrong T fails at the cast.
            for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo field = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T) field.GetValue(target);
            }
            // Thrown once the walk passes System.Object without finding a match.
            throw new System.MissingFieldException(name);
        }

        static int Pips(IBtnEquipment slot)
        {
            Transform pips = Field<Transform>(slot.GetGameObject().GetComponent<UISkillButton>(), "cognitionContainer");
            // Counts only the active children, so hidden padding pips add nothing. Blast, with a
            // cost of 2, gives 2; Zap, with only a cooldown, gives 0.
            return pips.Cast<Transform>().Count(pip => pip.gameObject.activeSelf);
        }

        [Fact]
        public void SkillBarShowsTheUnitsSkillsWithCostAndCooldownItsButtonPreparesTheSkillAndHoverShowsItsInfo()
        {
            battle = new BattleBuilder();
            Skill blast = BattleBuilder.AttackSkill("Blast", 3f, 1, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                new SkillBehaviourTacticalPointCost().Set("cost", 2));
            Skill zap = BattleBuilder.AttackSkill("Zap", 3f, 1, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                new SkillBehaviourCooldown().Set("cooldown", 2));
            TechpriestDataBase techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 6, skills: new[] { blast, zap }));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 30, 2, 3), 2, 2);
            battle.Launch(cognition: 5);
            battle.Deploy(techpriest, 0, 0);
            List<IBtnEquipment> slots = SkillBar();
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);

            UISkills bar = UIManager.GetUI<UISkills>();
            Assert.Same(tp, bar.Wired<INodeControllable>("nodeControllable"));
            IBtnEquipment blastButton = slots.Single(b => b.HasSkill() && b.GetSkill().GetRefSkill() == blast);
            IBtnEquipment zapButton = slots.Single(b => b.HasSkill() && b.GetSkill().GetRefSkill() == zap);
            Assert.Equal(2, Pips(blastButton));
            Assert.Equal(0, Pips(zapButton));

            // Hovering the button shows the skill's information, its cost among it.
            ((IPointerEnterHandler) blastButton).OnPointerEnter(new PointerEventData(EventSystem.current));
            BattleBuilder.Settle();
            UISkillInfoContainer info = UIManager.GetUI<UISkillInfoContainer>();
            Assert.True(info.gameObject.activeSelf);
            // The info panel keeps the hovered button's own skill instance, which is compared by
            // reference.
            Assert.Same(blastButton.GetSkill(), Field<ISkill>(info, "currentSkill"));
            GameObject shown = Field<GameObject>(info, "currentSkillInfoBase");
            Assert.True(shown.activeInHierarchy);
            // The panel's own cost container holds one child per point of cost, so Blast's cost of
            // 2 gives 2 children.
            Assert.Equal(2, Field<Transform>(shown.GetComponent<UISkillInfoBase>(), "cognitionContainer").childCount);

            // The button starts the skill: its prepare task waits for a target.
            BattleBuilder.Click((Component) zapButton);
            BattleBuilder.Settle();
            Assert.NotNull(BlackboxManager.GetSubTask(typeof(TaskSkillAttackSingleTargetPrepare)));
            // Clicking the skill starts its single-target prepare task, and no move prepare task
            // is running alongside it.
            Assert.Null(BlackboxManager.GetSubTask(typeof(TaskINodeSkillableSkillMovePrepare)));

            // Once used, the bar shows the turns it has to wait.
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);
            UISkillButton zapSlot = zapButton.GetGameObject().GetComponent<UISkillButton>();
            // Zap's cooldown setting is 2. After the strike its button shows the countdown text, a
            // full fill of 1 and an icon dimmed to alpha 0.1. Blast's icon stays at alpha 1. The
            // alphas are compared to three decimal places.
            Assert.Equal(2, zapButton.GetSkill().GetCooldown());
            Assert.True(zapSlot.cooldownText.gameObject.activeSelf);
            Assert.Equal(1f, zapSlot.cooldownFillImage.fillAmount);
            Assert.Equal(0.1f, zapSlot.icon.color.a, 3);
            Assert.Equal(1f, blastButton.GetGameObject().GetComponent<UISkillButton>().icon.color.a, 3);
        }

        static NodeTechpriest Techpriest(string name)
        {
            NodeTechpriest unit = DungeonUiScene.Unit(name, Vector3.zero);
            // Sets an avatar sprite on the unit's data before the unit enters the turn order.
            unit.data.sprAvatar = new Sprite();
            return unit;
        }

        static void Play(IStep step)
        {
            // The step goes on the default layer and sub-layer of the shared blackbox timeline.
            BlackboxManager.timeline.Append(step, TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            // Runs the engine until the timeline holds nothing, with 30 as the loop's limit. One
            // further engine step then runs before the test reads the interface.
            EngineLoop.RunUntil(() => BlackboxManager.timeline.IsEmpty(), 30);
            EngineLoop.Step();
        }
    }
}
