/*
 * Builds a small battle with a techpriest squad and one necron warrior, then walks one expedition
 * canticle from the picker to the fight. The expedition's canticle lists are set before launch.
 * The test clicks a choice in the picker and checks the buffs on both sides, the battle record and
 * the side list. Only then does it deploy the squad and start the battle, to see the buff reach a
 * unit placed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The canticles of an expedition: the picker at the start of a battle, whose choice gives
    /// its buffs to the sides and stays listed on the side of the screen.
    /// </summary>
    public class CanticlePickerTests : EngineTest, IDisposable
    {
        readonly BattleBuilder battle;
        readonly TechpriestDataBase techpriest;

        public CanticlePickerTests()
        {
            battle = new BattleBuilder();
            techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", health: 12, initiative: 6));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 2, 3), 6, 6);
        }

        /// <summary>
        /// The class lists IDisposable itself, so this public method is the one xUnit calls; the
        /// battle is torn down before the engine's base teardown.
        /// </summary>
        public new void Dispose()
        {
            battle.Dispose();
            base.Dispose();
        }

        static Canticle NewCanticle(string name, BuffPlayer mechanicusBuff, BuffPlayer necronBuff = null)
        {
            // Both buff lists are filled even without a necron buff, which then gets an empty list
            // rather than null.
            Canticle canticle = BattleBuilder.Asset<Canticle>(name)
                .Set("mechanicusBuffs", new List<BuffPlayer> { mechanicusBuff })
                .Set("necronBuffs", necronBuff == null ? new List<BuffPlayer>() : new List<BuffPlayer> { necronBuff });
            canticle.canticleName = name;
            canticle.icon = new Sprite();
            return canticle;
        }

        static List<UICanticlesBtnChoose> Choices()
        {
            // Buttons that hold no canticle are dropped, so only real choices are counted and
            // compared.
            return UIManager.GetUI<UICanticles>().GetComponentsInChildren<UICanticlesBtnChoose>()
                .Where(b => b.Wired<Canticle>("canticle") != null).ToList();
        }

        [Fact]
        public void TheCanticleChosenAtTheBattleStartGivesItsBuffsToBothSidesAndStaysListed()
        {
            Canticle vigour = NewCanticle("Vigour", new BuffPlayerUpdateHpMax { hp = 3 }, new BuffPlayerUpdateHpMax { hp = 1 });
            Canticle spent = NewCanticle("Spent", new BuffPlayerUpdateHpMax { hp = 9 });
            Canticle other = NewCanticle("Other", new BuffPlayerUpdateHpMax { hp = 5 });
            DungeonManager.canticles = new List<Canticle> { vigour, spent, other };
            // Marking this one as already sung in the expedition should keep it out of the picker.
            DungeonManager.canticlesUsed.Add(spent);

            battle.Launch();

            // The picker waits for the player with the canticles not sung yet in the expedition.
            Assert.True(UIManager.GetUI<UICanticles>().gameObject.activeSelf);
            // Vigour and Other are listed in the order they were given, and Spent is left out
            // because it is in canticlesUsed.
            Assert.Equal(new[] { vigour, other }, Choices().Select(b => b.Wired<Canticle>("canticle")));
            // Deployment must not begin while the picker is still waiting for the player.
            Assert.IsNotType<TaskBattleDeployMechanicusEntities>(CurrentTask());

            BattleBuilder.Click(Choices().First(b => b.Wired<Canticle>("canticle") == vigour));
            BattleBuilder.Settle();

            Assert.False(UIManager.GetUI<UICanticles>().gameObject.activeSelf);
            Assert.IsType<TaskBattleDeployMechanicusEntities>(CurrentTask());
            // Each side gets its own list, so Mechanicus receives hp 3 from mechanicusBuffs and
            // the Necrons receive hp 1 from necronBuffs.
            Assert.Equal(3, Assert.Single(DungeonManager.GetMechanicus().data.buffs.Gets<BuffPlayerUpdateHpMax>()).hp);
            Assert.Equal(1, Assert.Single(DungeonManager.GetNecron().data.buffs.Gets<BuffPlayerUpdateHpMax>()).hp);
            Assert.Contains(vigour, DungeonManager.canticlesUsed);
            Assert.Equal(new[] { vigour }, BattleManager.battleData.canticles);
            Assert.True(BattleManager.battleData.canticleChoose);
            Assert.Equal(new[] { vigour }, UIManager.GetUI<UICanticleActive>().GetComponentsInChildren<UICanticleBattle>()
                .Where(c => c.canticle != null).Select(c => c.canticle));

            // The squad deployed afterwards fights with the buff.
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            // The squad's base health of 12 plus the canticle's 3 gives a maximum of 15.
            Assert.Equal(15, ((INodeDestroyable) BattleBuilder.Unit(techpriest)).GetLife().GetMax(EntityLife.TYPE.HEALTH));
        }
    }
}
