/*
 * Drives the ark hub end to end through the helpers of the ArkHubScene base: a campaign save is
 * made, the hub is entered, and the player's input is replayed frame by frame while the save, the
 * game state and the context stack are checked. Tests that start from a mission's return first
 * write a finished Deployment into the save with ReturnFromMissionOne, then enter the hub with
 * ValidateRewardWindow, so that call order matters. The canticle test plays a real battle with
 * BattleBuilder beforehand and then returns to the hub. MissionOne, MissionTwo, the givers'
 * buttons and the library come from the base scene.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.ArkMechanicus;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Game;
using Mechanicus.Saves;
using Mechanicus.UI.Window;
using TMPro;
using UnityEngine;
using Xunit;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;

namespace Game.Tests
{
    /// <summary>
    /// The hub: entering it, moving between its sectors, choosing and deploying a mission, and
    /// coming back from one.
    /// </summary>
    public class ArkHubTests : ArkHubScene
    {
        [Fact]
        public void EnteringTheHubOnANewCampaignPlaysTheIntroThenLaunchesTheTutorialMission()
        {
            // The save is kept so the test can read what the hub writes into it: the unlocked
            // sectors, the story flags and the deployment.
            SaveState save = NewGame();
            BuildHub();

            LoadHub();
            Assert.True(RunUntil(() => Story.InProgress()));
            Assert.True(GameContextSystem.HasContext(GameContext<GameContextIntro>.Instance, 0));

            // The first dialog ends: the first sector is shown unlocked and saved so.
            PressEscape();
            // The window is fetched before it opens, and RunUntil waits for it to become active,
            // because the dialog's end reaches it only after some frames.
            UIWindowSector sectorWindow = UIArkMechanicusWindow.GetWindow<UIWindowSector>();
            Assert.True(RunUntil(() => sectorWindow.gameObject.activeSelf));
            Assert.Contains(Library.agrolekhSector, save.dataArk.story.GetUnlockedSectors());

            // Closing it plays the second dialog, whose end deploys the tutorial mission.
            PressEscape();
            Assert.True(RunUntil(() => Story.InProgress()));
            PressEscape();
            // The third Escape ends the second dialog, and the tutorial deployment then switches
            // the game state to the dungeon.
            Assert.True(RunUntil(() => GameStateConfig.Current == GameStateConfig.dungeon));

            AssertNoErrors();
            Assert.Same(TutorialMission, save.dataArk.currentDeployment.Mission);
            Assert.True(save.dataArk.story.IsIntroTutorialEnded());
        }

        [Fact]
        public void AMissionGiverListsItsMissionsAndTheOneChosenShowsItsDetail()
        {
            // The intro is skipped here, so the mission sector is already the one shown.
            EnterHubAfterIntro();
            UIArkMechWindowMission window = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
            UIArkMechMissionDetail detail = window.missionWindow;

            // Scaevola's mission needs the first one done: his portrait and its noosphere panel
            // are off.
            Assert.Equal(UIStateButton.STATE.DISABLE, ScaevolaButton.state);
            Run(1);
            Assert.False(ScaevolaButton.GetComponent<UIPanel>().active);
            Assert.True(FaustiniusButton.GetComponent<UIPanel>().active);
            Click(FaustiniusButton);

            Assert.Same(MissionOne, detail.currentMissionData.mission);
            Assert.True(GameContextSystem.HasContext(GameContext<GameContextArkMissionSelect>.Instance));
            UIPrefabContainer list = detail.Wired<UIPrefabContainer>("missionListContainer");
            Assert.Equal(2, list.Container.childCount);

            Click(list.Container.GetChild(1).GetComponent<UIStateButton>());

            Assert.Same(MissionTwo, detail.currentMissionData.mission);
            Assert.Equal("MissionTwo", detail.Wired<TextMeshProUGUI>("missionTitle").text);
            Assert.Equal("MissionTwo description", detail.Wired<TextMeshProUGUI>("missionDescription").text);
            // The deploy step is called directly, and the deployment window must receive the
            // mission the detail shows.
            window.OpenDeploymentWindow();
            Assert.Same(MissionTwo, window.deploymentWindow.Wired<MissionData>("missionData").mission);
            AssertNoErrors();
        }

        /// <summary>
        /// Shared by the deploy tests: it clicks the giver, opens the deployment window and plays
        /// one frame before returning it, so its cards can be read.
        /// </summary>
        UIArkMechWindowDeployment OpenDeployment(UIArkMechMissionGiverButton giver)
        {
            UIArkMechWindowMission window = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
            Click(giver);
            // The detail's deploy button.
            window.OpenDeploymentWindow();
            Run(1);
            return window.deploymentWindow;
        }

        /// <summary>
        /// Reads component T on the index-th card of the deployment's named container, such as the
        /// first techpriest or troop slot.
        /// </summary>
        static T Card<T>(UIArkMechWindowDeployment deployment, string container, int index)
        {
            return deployment.Wired<UIPrefabContainer>(container).Container.GetChild(index).GetComponent<T>();
        }

        [Fact]
        public void DeployingPaysTheTroopsStoresTheDeploymentAndLaunchesTheMission()
        {
            // The servitors' own skill lengthens their move by one.
            AttributeModifierContainer longerMove = new AttributeModifierContainer();
            longerMove.Add(new AttributeMovementRangeMax(1));
            Servitors.troop.Wired<List<Skill>>("skills").Add(BattleBuilder.SkillAsset("LongerMove", new SkillBehaviourOwnerAttributeModifier().Set("attributes", longerMove)));
            SaveState save = EnterHubAfterIntro();
            // Read before deploying so the payment can be checked as owned − ServitorCost.
            int owned = ArkMechanicusConfig.ResourceDataOwned;
            TechpriestData alpha = save.dataArk.team.techpriestsData[0];
            Arm(alpha);
            UIArkMechWindowDeployment deployment = OpenDeployment(FaustiniusButton);

            Click(Card<UIArkMechDeployTechpriest>(deployment, "techpriestContainer", 0));
            // The cost shown after the troop slot is picked must be the servitor cost alone,
            // because the techpriest adds nothing to it.
            Click(Card<UIArkMechDeployTroopSlot>(deployment, "troopContainer", 0));
            Assert.Equal(ServitorCost.ToString(), deployment.Wired<UIArkMechCostHandler>("missionCostHandler").Wired<TextMeshProUGUI>("txtValue").text);
            deployment.Deploy();

            Assert.True(RunUntil(() => GameStateConfig.Current == GameStateConfig.dungeon));
            AssertNoErrors();
            Deployment stored = save.dataArk.currentDeployment;
            Assert.Same(MissionOne, stored.Mission);
            Assert.Equal(owned - ServitorCost, ArkMechanicusConfig.ResourceDataOwned);
            // The stored troops are in order: the chosen techpriest (the same object as in the
            // team) at index 0, then the servitor built from the troop asset.
            Assert.Same(alpha, stored.Troops[0]);
            Assert.Same(Servitors.troop, stored.Troops[1].baseData);
            Assert.Equal(Servitors.troop.movementRangeMax + 1, stored.Troops[1].attributes.GetValue<AttributeMovementRangeMax>());
            Assert.Equal(new[] { LitanyOfLife }, stored.Canticles);
        }

        [Fact]
        public void DeployingIsRefusedWithoutATechpriestOrTheBlackstoneForTheTroops()
        {
            SaveState save = EnterHubAfterIntro();
            Arm(save.dataArk.team.techpriestsData[0]);
            // One blackstone short. If ServitorCost were 4, 3 would be owned and the servitor slot
            // must be refused.
            ArkMechanicusConfig.ResourceDataOwned = ServitorCost - 1;
            UIArkMechWindowDeployment deployment = OpenDeployment(FaustiniusButton);
            UIArkErrorMessage error = deployment.Wired<UIArkErrorMessage>("uiArkErrorMessage");

            // With nothing picked, the techpriest rule is the one reported.
            deployment.Deploy();
            Assert.Equal("Deploy at least one techpriest", error.Wired<TextMeshProUGUI>("txtError").text);

            Click(Card<UIArkMechDeployTroopSlot>(deployment, "troopContainer", 0));
            Assert.Equal("Not enough blackstone for these troops", error.Wired<TextMeshProUGUI>("txtError").text);
            // The refused slot adds nothing to the cost.
            Assert.Equal(0, Card<UIArkMechDeployTroopSlot>(deployment, "troopContainer", 0).GetMissionCost());

            // A few frames are played so a late deployment would show up, but the save keeps no
            // deployment and the state stays meta.
            Run(5);
            AssertNoErrors();
            Assert.Null(save.dataArk.currentDeployment);
            Assert.Same(GameStateConfig.meta, GameStateConfig.Current);
        }

        /// <summary>
        /// What the dungeon leaves in the save when MissionOne ends: its deployment with each
        /// techpriest's fate.
        /// </summary>
        Deployment ReturnFromMissionOne(SaveState save, MissionData.MISSION_STATE state, int blackstone, params bool[] dead)
        {
            // dead[i] is paired by index with team[i], so a flag must be passed for each
            // techpriest. A dead one is stored with 0 life and a living one with its full life.
            // The troop list is a copy, so the deployment keeps both techpriests even after the
            // team loses its dead.
            List<TechpriestData> team = save.dataArk.team.techpriestsData;
            Deployment deployment = new Deployment(new List<EntityData>(team), new List<Canticle>(), MissionOne);
            deployment.missionState = state;
            deployment.dataEarned = blackstone;
            deployment.awakeGauge = new DungeonAwakeGauge();
            for (int i = 0; i < team.Count; i++)
                deployment.techpriestResult[team[i]] = new Deployment.TechpriestDataResult { dead = dead[i], currentLife = dead[i] ? 0 : team[i].GetMaxLife() };
            save.dataArk.currentDeployment = deployment;
            return deployment;
        }

        /// <summary>The squad back in the hub: the reward window shows, and the player validates it.</summary>
        void ValidateRewardWindow(SaveState save)
        {
            // Must follow ReturnFromMissionOne: the reward window appears only when the hub finds
            // a deployment in the save.
            EnterHubAfterIntro(save);
            UIArkMechRewardWindow rewardWindow = UIArkMechanicusWindow.GetWindow<UIArkMechRewardWindow>();
            Assert.True(RunUntil(() => rewardWindow.gameObject.activeSelf));
            rewardWindow.Validate();
        }

        [Fact]
        public void AMissionWonIsRewardedMarkedDoneAndTheHubAutosaved()
        {
            SaveState save = NewGame(new GameNewSaveState.Data { permadeath = true });
            save.dataArk.story.UpdateMissionsState();
            TechpriestData alpha = save.dataArk.team.techpriestsData[0];
            // Flags (false, true): alpha survives and the second techpriest dies. 50 blackstone is
            // earned.
            Deployment deployment = ReturnFromMissionOne(save, MissionData.MISSION_STATE.SUCCESS, 50, false, true);
            int owned = GameplayConfig.GetBlackstoneStart();

            ValidateRewardWindow(save);
            // Autosave slots may be null. The wait ends once any slot holds a save.
            Assert.True(RunUntil(() => SaveManager.GetAutoSaveStates().Any(s => s != null)));

            AssertNoErrors();
            // The start blackstone plus the 50 earned plus the main objective's reward.
            Assert.Equal(owned + 50 + ObjectiveBlackstone, ArkMechanicusConfig.ResourceDataOwned);
            Assert.Equal(new[] { alpha }, save.dataArk.team.techpriestsData);
            Assert.True(RewardBlueprint.IsUnlocked());
            Assert.True(save.dataArk.story.IsMissionDone(MissionOne));
            // MissionOne done makes Scaevola's mission available, and there is exactly one.
            Assert.Single(save.dataArk.story.GetAvailableMissionsForCharacter(Scaevola));
            Assert.Null(save.dataArk.currentDeployment);
            // The finished deployment leaves currentDeployment and is found in the save's
            // deployments list.
            Assert.Contains(deployment, save.dataArk.deployments);
            Assert.False(GameContextSystem.HasContext(GameContext<GameContextArkMissionReward>.Instance, 0));
        }

        // A mission won without a main objective still pays its blackstone once its reward window closes.
        [Fact]
        public void AMissionWonWithoutAMainObjectiveStillPaysItsBlackstone()
        {
            // With no primary objective the payout below lacks ObjectiveBlackstone: start + 50
            // only.
            MissionOne.primaryObjective = null;
            SaveState save = NewGame();
            save.dataArk.story.UpdateMissionsState();
            ReturnFromMissionOne(save, MissionData.MISSION_STATE.SUCCESS, 50, false, false);
            int owned = GameplayConfig.GetBlackstoneStart();

            ValidateRewardWindow(save);
            Assert.True(RunUntil(() => SaveManager.GetAutoSaveStates().Any(s => s != null)));

            AssertNoErrors();
            Assert.Equal(owned + 50, ArkMechanicusConfig.ResourceDataOwned);
            Assert.True(save.dataArk.story.IsMissionDone(MissionOne));
        }

        [Fact]
        public void WhenTheLastTechpriestDiesThePermadeathEndsTheCampaignInDefeat()
        {
            SaveState save = NewGame(new GameNewSaveState.Data { permadeath = true });
            // Both techpriests of the new team are flagged dead on a failed mission with no
            // blackstone, which empties the team.
            ReturnFromMissionOne(save, MissionData.MISSION_STATE.FAILURE, 0, true, true);

            ValidateRewardWindow(save);
            UIArkMechPermadeathEndWindow permadeath = UIArkMechanicusWindow.GetWindow<UIArkMechPermadeathEndWindow>();
            Assert.True(RunUntil(() => permadeath.gameObject.activeSelf));
            Assert.Empty(save.dataArk.team.techpriestsData);
            Assert.False(save.dataArk.story.IsMissionDone(MissionOne));

            permadeath.Validate();
            // Validating the permadeath window switches the game state to the defeat ending.
            Assert.True(RunUntil(() => GameStateConfig.Current == GameStateConfig.endingDefeat));
            AssertNoErrors();
        }

        [Fact]
        public void ACanticleWhoseGoalTheMissionReachedIsGivenAndAnnounced()
        {
            // The 3 matches the three attacks the battle below makes.
            Canticle fury = AttackCanticle("LitanyOfFury", 3);
            // Listed among all canticles so the reward step can find and give it.
            Library.canticleConfig.GetAllCanticles().Add(fury);
            using BattleBuilder battle = new BattleBuilder();
            // The Config scene's save database lists the hub's assets (with the guids the hub gives them) beside the battle's.
            BattleBuilder.assets.InsertRange(0, assets);
            // What the game keeps loaded from scene to scene: the loading screen and the event system.
            Object.DontDestroyOnLoad(Mechanicus.Dungeon.UI.UILoading.Instance.gameObject);
            Object.DontDestroyOnLoad(UnityEngine.EventSystems.EventSystem.current.gameObject);
            // The campaign runs on the hub's library; MissionOne was deployed.
            AssetLibrary.Register(Library);
            // The save is made after the hub library is registered, and its current deployment is
            // set directly to MissionOne.
            SaveState save = NewGame();
            save.dataArk.currentDeployment = new Deployment(new List<EntityData>(save.dataArk.team.techpriestsData), new List<Canticle>(), MissionOne);

            // In the mission's battle the techpriest makes three physical attacks; then the mission ends and the squad
            // goes back to the ark.
            Skill shot = BattleBuilder.AttackSkill("Shot", 5f, 1, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute));
            TechpriestDataBase techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", skills: shot));
            // The warrior's 20 health is far above three 1-damage shots, so it stays a living
            // target for every attack.
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 20, 1, 3), 2, 2);
            battle.Launch();
            // Cell (0, 0) lies in the spawn area. Its centre (0.5, 0.5) is about 2.83 from the
            // warrior's (2.5, 2.5), within the shot's range of 5.
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            // The spawned unit is found by the data asset its entity refers to.
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            for (int i = 0; i < 3; i++)
            {
                // One attack a turn.
                if (i > 0)
                    battle.EndTurn();
                battle.ClickSkill(tp, shot);
                battle.ClickCell(2, 2);
                // PlayStrike sends the hit events the attack animation would send, which lands the
                // shot.
                BattleBuilder.PlayStrike(tp);
            }
            // Ending the mission with SUCCESS sends the squad back to the ark, and the state
            // becomes meta.
            BattleBuilder.Run(new TaskExploGoToArkMechanicus(MissionData.MISSION_STATE.SUCCESS));
            Assert.True(RunUntil(() => GameStateConfig.Current == GameStateConfig.meta));

            ValidateRewardWindow(save);

            UIWindowCanticleUnlock unlock = UIArkMechanicusWindow.GetWindow<UIWindowCanticleUnlock>();
            Assert.True(RunUntil(() => unlock.gameObject.activeSelf));
            Assert.Contains(fury, save.dataArk.canticles.owneds);
            // The canticle given is the one the unlock window's card shows.
            Assert.Same(fury, unlock.uiCanticleCard.GetCanticle());
            unlock.BtnValidate();
            // Validating the unlock returns the hub to its mission context.
            Assert.True(RunUntil(() => GameContextSystem.HasContext(GameContext<GameContextArkMission>.Instance)));
            // The battle's autosave, made minutes ago, stands for the hub's.
            Assert.NotEmpty(SaveManager.GetAutoSaveStates());
            AssertNoErrors();
        }

        [Fact]
        public void TheNavigationMovesBetweenSectorsShowingEachOnesCameraScreenAndContext()
        {
            EnterHubAfterIntro();
            UIArkMechNav nav = Ui.Wired<UIArkMechNav>("refUiNav");
            ArkMechSectorMission missions = ArkMechanicusManager.GetSector<ArkMechSectorMission>();
            ArkMechSectorShop shop = ArkMechanicusManager.GetSector<ArkMechSectorShop>();
            Camera shopCamera = shop.GetComponentInChildren<Camera>(true);
            shopCamera.transform.localPosition = new Vector3(0.5f, 0f, 0f);

            Click(nav.btnShop);
            // Each sector has its own context: the shop's is GameContextArkTech, the team's
            // GameContextArkCohort and the missions' GameContextArkMission.
            Assert.True(RunUntil(() => GameContextSystem.HasContext(GameContext<GameContextArkTech>.Instance)));
            Assert.True(shop.gameObject.activeSelf);
            Assert.False(missions.gameObject.activeSelf);
            Assert.Equal(Vector3.zero, shopCamera.transform.localPosition);
            Assert.True(UIArkMechanicus.GetWindow<UIArkMechWindowShop>().gameObject.activeSelf);
            Assert.False(UIArkMechanicus.GetWindow<UIArkMechWindowMission>().gameObject.activeSelf);
            // Only the nav button of the shown sector is selected.
            Assert.True(nav.btnShop.IsSelected);
            Assert.False(nav.btnMission.IsSelected);

            Click(nav.btnTeam);
            Assert.True(RunUntil(() => GameContextSystem.HasContext(GameContext<GameContextArkCohort>.Instance)));
            Assert.True(ArkMechanicusManager.GetSector<ArkMechSectorTeam>().gameObject.activeSelf);
            // Entering the team sector deactivates the shop sector.
            Assert.False(shop.gameObject.activeSelf);

            Click(nav.btnMission);
            Assert.True(RunUntil(() => GameContextSystem.HasContext(GameContext<GameContextArkMission>.Instance)));
            Assert.True(missions.gameObject.activeSelf);
            // Back in the missions sector, its window is the hub's current one.
            Assert.Same(UIArkMechanicus.GetWindow<UIArkMechWindowMission>(), UIArkMechanicus.currentWindow);
            AssertNoErrors();
        }
    }
}
