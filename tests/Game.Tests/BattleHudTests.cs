using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Level;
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
        readonly LogWatch log = new LogWatch();

        public BattleHudTests()
        {
            InputEvents.Clean();
            GameContextSystem.Load();
            new GameObject("EventSystem").AddComponent<EventSystem>();
        }

        void System.IDisposable.Dispose()
        {
            log.Dispose();
            DungeonUiScene.ResetStatics();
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
            NodeTechpriest slow = Techpriest("Slow"), fast = Techpriest("Fast"), middle = Techpriest("Middle");
            turns.Add(slow, 3);
            turns.Add(fast, 9);
            turns.Add(middle, 6);

            // Deployment: the whole order, no one playing yet, the end of the turn last.
            Play(new StepUITurnEntitiesShow());
            Assert.Equal(new INodeControllable[] { fast, middle, slow, null }, bar.Infos.Select(i => i.NodeControllable));
            Assert.True(bar.Infos.Last().TurnEntity != null && turns.IsEndTurn(bar.Infos.Last().TurnEntity));
            Assert.DoesNotContain(bar.Infos, i => i.IsCurrent);

            // Each turn played leaves the bar; the one playing is marked.
            turns.Next();
            Play(new StepUITurnEntitiesRefresh());
            turns.Next();
            Play(new StepUITurnEntitiesRefresh());
            Assert.Equal(new INodeControllable[] { middle, slow, null }, bar.Infos.Select(i => i.NodeControllable));
            Assert.Equal(new[] { true, false, false }, bar.Infos.Select(i => i.IsCurrent));
            Assert.Empty(log.Errors);
        }

        static NodeTechpriest Techpriest(string name)
        {
            NodeTechpriest unit = DungeonUiScene.Unit(name, Vector3.zero);
            unit.data.sprAvatar = new Sprite();
            return unit;
        }

        static void Play(IStep step)
        {
            BlackboxManager.timeline.Append(step, TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            EngineLoop.RunUntil(() => BlackboxManager.timeline.IsEmpty(), 30);
            EngineLoop.Step();
        }
    }
}
