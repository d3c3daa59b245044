/*
 * Drives the hub's tech shop window through its UI to test buying and browsing. Each test builds
 * the hub, finds the shop window, adds test assets and their entries and popups under the shop,
 * and only then enters the hub and opens the shop from the navigation bar. The tests then click
 * entries and the popup's buy button, and check the popup state, the saved unlocks and the
 * resources left. The field `shop` is set by `BuildShop`, so that call must come before any helper
 * that places entries under the shop's tabs.
 */
using System.Linq;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Saves;
using Mechanicus.UI;
using TMPro;
using UnityEngine;
using Xunit;
using ZenveVik.GameSystems.Contexts;

namespace Game.Tests
{
    /// <summary>
    /// The tech shop of the hub: blueprints bought with blackstone, troop types and ship skills
    /// unlocked, canticles browsed.
    /// </summary>
    public class ArkShopTests : ArkHubScene
    {
        UIArkMechWindowShop shop;

        UIArkMechWindowShop BuildShop()
        {
            // Passing true to GetComponentInChildren also finds inactive children, so the shop is
            // found even before its window is shown.
            shop = Ui.GetComponentInChildren<UIArkMechWindowShop>(true);
            return shop;
        }

        Blueprint Blueprint(string name, int cost, Blueprint required = null)
        {
            // Cost and required blueprint are set on the asset itself. The equipment field is set
            // by name, with an equipment asset named after the blueprint plus "Equipment" (for
            // example "AutogunEquipment").
            Blueprint blueprint = Asset<Blueprint>(name);
            blueprint.cost = cost;
            blueprint.requireBlueprint = required;
            blueprint.Set("equipment", Asset<Equipment>(name + "Equipment"));
            return blueprint;
        }

        /// <summary>
        /// A blueprint entry of the weapon tab.
        /// </summary>
        UIBlueprint Entry(Blueprint blueprint)
        {
            // The entry is placed under the weapon tab and named after the blueprint. `Set`
            // returns the entry, so it can be chained.
            return Make<UIBlueprint>(shop.weaponTech.transform, blueprint.name).Set("blueprint", blueprint);
        }

        /// <summary>
        /// The player opens the shop from the navigation.
        /// </summary>
        void OpenShop()
        {
            Click(Ui.Wired<UIArkMechNav>("refUiNav").btnShop);
            // Opening the shop pushes the tech context over later frames, so this waits for it to
            // appear and fails if it never does.
            Assert.True(RunUntil(() => GameContextSystem.HasContext(GameContext<GameContextArkTech>.Instance)));
        }

        [Fact]
        public void BuyingABlueprintPaysItsCostAndUnlocksIt()
        {
            // The entries and the popup are made before `EnterHub`, so they already sit under the
            // shop when the hub starts.
            BuildHubAfterIntro();
            BuildShop();
            Blueprint autogun = Blueprint("Autogun", 100);
            UIBlueprint entry = Entry(autogun);
            UIArkMechShopBlueprintPopup popup = Make<UIArkMechShopBlueprintPopup>(shop.transform);
            EnterHub();
            // 150 blackstone covers the cost of 100 and should leave 50 after the purchase.
            ArkMechanicusConfig.ResourceDataOwned = 150;
            OpenShop();
            // The locker is shown while the blueprint is still locked.
            Assert.True(entry.locker.activeSelf);

            Click(entry);
            Assert.True(popup.containerGameObject.activeSelf);
            Assert.True(popup.buttonBuy.Button.interactable);
            popup.OnClickBtnBuy();

            Assert.True(autogun.IsUnlocked());
            Assert.Equal(50, ArkMechanicusConfig.ResourceDataOwned);
            Assert.False(entry.locker.activeSelf);
            Assert.False(popup.buttonBuy.Button.interactable);
            // The popup closes over later frames, not in the same call as the purchase.
            Assert.True(RunUntil(() => !popup.containerGameObject.activeSelf));
            AssertNoErrors();
        }
    
        [Fact]
        public void ABlueprintIsForSaleOnlyLockedAfterItsRequiredOneAndForTheBlackstoneOwned()
        {
            BuildHubAfterIntro();
            BuildShop();
            Blueprint autogun = Blueprint("Autogun", 100);
            // Mk2 costs 40 but requires the Autogun, so affording it is not enough to buy it.
            UIBlueprint mk2 = Entry(Blueprint("AutogunMk2", 40, autogun));
            // A cost of 101 is exactly one more than the 100 owned.
            UIBlueprint arquebus = Entry(Blueprint("Arquebus", 101));
            UIBlueprint first = Entry(autogun);
            UIArkMechShopBlueprintPopup popup = Make<UIArkMechShopBlueprintPopup>(shop.transform);
            EnterHub();
            ArkMechanicusConfig.ResourceDataOwned = 100;
            OpenShop();

            Click(mk2);
            // Mk2 cannot be bought yet: its required Autogun is still locked, even though 40 is at
            // most 100.
            Assert.False(popup.buttonBuy.Button.interactable);
            Click(arquebus);
            Assert.False(popup.buttonBuy.Button.interactable);
            // A cost equal to the blackstone owned may be paid.
            Click(first);
            Assert.True(popup.buttonBuy.Button.interactable);
            popup.OnClickBtnBuy();
            Click(first);
            // After the purchase the Autogun is unlocked and 100 − 100 leaves 0, so it is no
            // longer offered.
            Assert.False(popup.buttonBuy.Button.interactable);

            // 40 now equals Mk2's cost exactly, and its required Autogun is unlocked.
            ArkMechanicusConfig.ResourceDataOwned = 40;
            Click(mk2);
            Assert.True(popup.buttonBuy.Button.interactable);
            AssertNoErrors();
        }

        [Fact]
        public void ATroopTierIsUnlockedAfterTheTierBeforeIt()
        {
            BuildHubAfterIntro();
            BuildShop();
            // Tier 2 shares the base Servitors' type and requires the base troop. Tier 3 in turn
            // requires tier 2, forming a chain of three.
            TroopBlueprint tier2 = Asset<TroopBlueprint>("ServitorsII");
            tier2.type = Servitors.type;
            tier2.tier = 2;
            tier2.troop = Asset<Mechanicus.Data.Entities.ServitorDataBase>("ServitorII");
            tier2.requireTroop = Servitors;
            TroopBlueprint tier3 = Asset<TroopBlueprint>("ServitorsIII");
            tier3.type = Servitors.type;
            tier3.tier = 3;
            tier3.troop = Servitors.troop;
            tier3.requireTroop = tier2;
            UIArkMechTechTreeTroop entry2 = Make<UIArkMechTechTreeTroop>(shop.troopsTech.transform);
            entry2.troopBlueprint = tier2;
            UIArkMechTechTreeTroop entry3 = Make<UIArkMechTechTreeTroop>(shop.troopsTech.transform);
            entry3.troopBlueprint = tier3;
            UIArkMechShopTroopPopup popup = Make<UIArkMechShopTroopPopup>(shop.transform);
            EnterHub();
            OpenShop();
            shop.OpenTroops();
            // Tier 2 is not unlocked yet, so its tree button starts disabled.
            Assert.Equal(UIStateButton.STATE.DISABLE, entry2.Button.state);

            Click(entry3);
            Assert.True(popup.containerGameObject.activeSelf);
            // Tier 3 cannot be bought while tier 2, which it requires, is still locked.
            Assert.False(popup.buttonBuy.Button.interactable);
            Click(entry2);
            Assert.True(popup.buttonBuy.Button.interactable);
            popup.OnClickBtnBuy();
            Assert.True(RunUntil(() => !popup.containerGameObject.activeSelf));
            Assert.Equal(UIStateButton.STATE.NORMAL, entry2.Button.state);

            Assert.True(tier2.IsUnlocked());
            // After the unlock, the team's best available troops hold a single entry, tier 2's
            // troop. It takes the place of the base troop rather than being added next to it.
            Assert.Same(tier2.troop, Assert.Single(SaveManager.Get().dataArk.team.GetBestAvailableTroops()).baseData);
            Click(entry3);
            Assert.True(popup.buttonBuy.Button.interactable);
            AssertNoErrors();
        }

        [Fact]
        public void AShipSkillBoughtAddsItsBonusOnce()
        {
            BuildHubAfterIntro();
            BuildShop();
            ShipSkill bay = Asset<ShipSkill>("DeploymentBay");
            // The skill should add exactly 2 deployment points when bought.
            bay.additionalDeploymentPoints = 2;
            UIArkMechShopShipSkillButton entry = Make<UIArkMechShopShipSkillButton>(shop.shipTech.transform);
            entry.shipSkill = bay;
            UIArkMechShopShipPopup popup = Make<UIArkMechShopShipPopup>(shop.transform);
            EnterHub();
            OpenShop();
            // The ship tab (its scene button); its entries start as it shows.
            shop.OpenShip();
            // One step lets the ship tab's entries start before their state is read.
            Run(1);
            // The points are read before buying, since the hub may already hold some.
            int points = SaveManager.Get().dataArk.tech.additionalDeploymentPoints;
            Assert.Equal(UIStateButton.STATE.DISABLE, entry.state);

            Click(entry);
            Assert.True(popup.containerGameObject.activeSelf);
            popup.OnClickBtnBuy();
            // A second buy on the same popup is tried. The later check expects points + 2, so only
            // one purchase may count.
            popup.OnClickBtnBuy();

            Assert.True(bay.IsUnlocked());
            Assert.Equal(points + 2, SaveManager.Get().dataArk.tech.additionalDeploymentPoints);
            Assert.True(RunUntil(() => !popup.containerGameObject.activeSelf));
            Assert.Equal(UIStateButton.STATE.NORMAL, entry.state);
            AssertNoErrors();
        }
    
        [Fact]
        public void TheCanticleTabShowsEachCanticleWithItsUnlockProgress()
        {
            BuildHubAfterIntro();
            BuildShop();
            // The canticle items go in the wired container of the canticle tree, where the tab
            // lists them.
            Transform list = shop.canticlesTree.Wired<GameObject>("containerCanticleItemGo").transform;
            UIArkMechShopCanticleItem owned = Make<UIArkMechShopCanticleItem>(list);
            owned.canticle = LitanyOfLife;
            UIArkMechShopCanticleItem fury = Make<UIArkMechShopCanticleItem>(list);
            fury.canticle = AttackCanticle("LitanyOfFury", 4);
            UIArkMechShopCanticleItem hidden = Make<UIArkMechShopCanticleItem>(list);
            // The third argument makes this canticle secret, as `isSecret` confirms below.
            hidden.canticle = AttackCanticle("LitanyOfSecrets", 4, true);
            EnterHub();
            // One physical attack is recorded before the shop opens, so the goal of 4 starts at 1.
            SaveManager.Get().dataArk.gameStats.attacksDone[DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL] = 1;
            OpenShop();

            // The canticle tab (its scene button).
            shop.OpenCanticles();

            Assert.Equal("Litany of Life 1", owned.Wired<TextMeshProUGUI>("canticleName").text);
            // The owned canticle shows no task.
            Assert.False(owned.Wired<GameObject>("taskGameObject").activeSelf);
            Assert.Equal("Litany of Fury 2", fury.Wired<TextMeshProUGUI>("canticleName").text);
            Assert.Equal("Perform 4 physical attacks (1/4)", fury.Wired<TextMeshProUGUI>("canticleGoal").text);
            // The progress bar's x scale is the goal's ratio: 1 / 4 = 0.25.
            Assert.Equal(0.25f, fury.imgCanticleGoalProgress.transform.localScale.x);
            Assert.True(fury.Wired<GameObject>("taskGameObject").activeSelf);
            Assert.Equal("???", hidden.Wired<TextMeshProUGUI>("canticleName").text);
            Assert.True(hidden.isSecret);
            AssertNoErrors();
        }
    }
}
