/*
 * Shows the end-of-mission results for one deployment and applies what was earned once the window
 * closes. Setup and SetDeployment must be called before the window opens, because nearly every
 * step reads the stored deployment or calls the stored window manager without a null check.
 * BeforeOpen clears the containers left from the previous showing. AfterOpen starts Fill, which
 * reveals each section in a fixed order with pauses between them. Validate removes dead
 * techpriests when permadeath is on and then closes the window. BeforeClose grants the rewards and
 * data, and AfterClose removes the input context and clears the save's current deployment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Utils;
using DG.Tweening;
using FMODUnity;
using I2.Loc;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Contexts;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using Mechanicus.UI.Window;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechRewardWindow : UIWindow
    {
        /// <summary>
        /// The deployment being reported. Every Setup step, BeforeClose and ManageIronman read it,
        /// so it must be assigned before the window opens and must stay the same until it closes.
        /// </summary>
        Deployment deployment;
        /// <summary>
        /// Raised only from Validate, before the window manager is asked to close. Closing the
        /// window by any other route does not raise it.
        /// </summary>
        public event Action OnClosed;
        /// <summary>
        /// Used only by Validate. If Setup was never called, Validate throws when it reaches Close.
        /// </summary>
        UIWindowManager windowManager;

        [SerializeField] private UIReward rewardPrefab;

        [SerializeField] private UIPanel windowArmy;
        [SerializeField] private UIPanel windowReward;

        [SerializeField] private RectTransform rewardContainer;
        [SerializeField] private UIObjective objective;
        [SerializeField] private UIArkMechProgressiveTextMeshPro labelMissionStatus;
        [SerializeField] private UIPrefabContainer techpriestContainer;
        [SerializeField] private UIPrefabContainer troopContainer;
        [SerializeField] private UIPrefabContainer necronContainer;

        [SerializeField] private UIArkMechEndMissionTechpriestItem techpriestPrefab;
        [SerializeField] private UIArkMechEndMissionTroopItem troopPrefab;
        [SerializeField] private UIArkMechEndMissionNecronItem necronPrefab;
        [SerializeField] private UIArkMechEndMissionStatsDispatcher statsDispatcher;
        [SerializeField] private GameObject awakeningContainer;
        [SerializeField] private UIArkMechEndMissionActivityGauge activityGauge;
        [SerializeField] private UIArkMechEndMissionAwakeningGauge awakeGauge;
        [SerializeField] private UIArkMechProgressiveTextMeshPro labelAwakeningCloser;
        [SerializeField] private UIArkMechCostHandler costHandlerMission;

        [SerializeField] private GameObject techpriests;
        [SerializeField] private GameObject troops;
        [SerializeField] private GameObject necrons;
        [SerializeField] private GameObject objectives;
        [SerializeField] private GameObject rewards;
        [SerializeField] private GameObject awakening;
        [SerializeField] private GameObject statistics;

        /// <summary>
        /// wait is the gap between sections and between each necron and reward entry. waitShort is
        /// the gap between individual techpriest and troop entries.
        /// </summary>
        float wait = 0.5f;
        float waitShort = 0.25f;

        public void Setup(UIWindowManager windowManager) => this.windowManager = windowManager;
        public void SetDeployment(Deployment deployment) => this.deployment = deployment;

        public void Validate()
        {
            if (SaveManager.Get().dataArk.Settings.Permadeath)
            {
                // With permadeath on, techpriests that died in this deployment are removed from
                // the saved team before anything else happens.
                ManageIronman();
            }
            OnClosed?.Invoke();
            windowManager.Close();
        }

        /// <summary>
        /// Collects the techpriest keys marked dead in the deployment results. It then walks the
        /// saved team list from the end and removes each entry the dead list contains. Walking
        /// backwards keeps RemoveAt from shifting entries that have not been checked yet. For
        /// example, with team [A, B, C] and B dead, i=2 keeps C, i=1 removes B and i=0 keeps A.
        /// </summary>
        void ManageIronman()
        {
            List<TechpriestData> deadTechpriests = new List<TechpriestData>();
            foreach (KeyValuePair<TechpriestData, Deployment.TechpriestDataResult> item in deployment.techpriestResult)
            {
                if (item.Value.dead) deadTechpriests.Add(item.Key);
            }
            for (int i = SaveManager.Get().dataArk.team.techpriestsData.Count - 1; i >= 0; --i)
            {
                TechpriestData originalTechpriest = SaveManager.Get().dataArk.team.techpriestsData[i];
                if (deadTechpriests.Contains(originalTechpriest)) SaveManager.Get().dataArk.team.techpriestsData.RemoveAt(i);
            }
        }

        protected override void BeforeOpen()
        {
            // Pushes the mission-reward input context. AfterClose removes it again, so the two
            // calls must stay paired.
            GameContextSystem.AddLayer(GameContext<GameContextArkMissionReward>.Instance, GameContextSystem.INDEX.MAIN);

            // The awakening panel and the activity gauge follow the Awakening setting. Fill makes
            // the same check before it runs SetupAwakening.
            if (!SaveManager.Get().dataArk.Settings.Awakening)
            {
                awakeningContainer.SetActive(false);
                activityGauge.gameObject.SetActive(false);
            }
            else
            {
                awakeningContainer.SetActive(true);
                activityGauge.gameObject.SetActive(true);
            }
            // Destroys leftover reward entries from the last to the first, then clears the unit
            // containers, so that reopening the window does not stack the results of two
            // deployments.
            for (int i = rewardContainer.childCount - 1; i >= 0; --i) GameObject.Destroy(rewardContainer.GetChild(i).gameObject);
            techpriestContainer.Clear();
            troopContainer.Clear();
            necronContainer.Clear();
            windowArmy.Open();
            windowReward.Open();
        }

        protected override void AfterOpen()
        {
            // Fill runs as a coroutine on this component, so it stops if the window object is
            // deactivated before the sequence finishes.
            StartCoroutine(Fill());
        }


        protected override IEnumerator BeforeClose()
        {
            // Unlocks are granted only on success. The first pending mission that matches the
            // deployment's mission gives its blueprints, ship skills and troop blueprints, and the
            // loop stops at that match.
            if (deployment.missionState == MissionData.MISSION_STATE.SUCCESS)
            {
                foreach (MissionData item in SaveManager.Get().dataArk.story.GetPendingMissions())
                {
                    if (item.mission == deployment.Mission)
                    {
                        foreach (Blueprint data in item.blueprintRewards)
                        {
                            AssetLibrary.Get<MechanicusLibrary>().UnlockBlueprint(data);
                        }
                        foreach (ShipSkill data in item.shipSkillRewards)
                        {
                            SaveManager.Get().dataArk.tech.AddShipSkill(data);
                        }
                        foreach (TroopBlueprint data in item.troopBlueprintRewards)
                        {
                            SaveManager.Get().dataArk.team.UnlockedTroop(data);
                        }
                        break;
                    }
                }
                // The if statement has no braces and governs the whole foreach. Blueprint, ship
                // skill and troop rewards are skipped here because the pending-mission lists above
                // already granted them. Every other reward type grants itself through GetReward.
                // SetupRewardsSuccess filters its display in the same way.
                if (deployment.Mission.primaryObjective != null && deployment.Mission.primaryObjective.rewards != null)
                foreach (MissionReward reward in deployment.Mission.primaryObjective.rewards)
                {
                    if (reward is MissionRewardBlueprint) continue;
                    if (reward is MissionRewardShipSkill) continue;
                    if (reward is MissionRewardTroop) continue;
                    reward.GetReward();
                }
            }
            // Data is added whatever the mission outcome. For example, dataEarned 30 with troop,
            // necron and techpriest rewards of 10, 5 and 0 raises the owned amount by 45.
            ArkMechanicusConfig.ResourceDataOwned += deployment.dataEarned;
            ArkMechanicusConfig.ResourceDataOwned += deployment.GetTroopsReward();
            ArkMechanicusConfig.ResourceDataOwned += deployment.GetNecronsReward();
            ArkMechanicusConfig.ResourceDataOwned += deployment.GetTechpriestsReward();
            yield break;
        }

        protected override void AfterClose()
        {
            GameContextSystem.RemoveLayer(GameContext<GameContextArkMissionReward>.Instance, true);
            // Clears the confirm prompt that Fill registers, and then drops the save's reference
            // to the finished deployment.
            ControllerManager.ControllerHelper.SetAction1(null, Mechanicus.Config.I2Localization.I2LocalizationConfig.GLOBAL_ACTION.NONE);
            SaveManager.Get().dataArk.currentDeployment = null;
        }

        /// <summary>
        /// Reveals the results in order: techpriests, troops, necrons, objectives, rewards, then
        /// awakening and statistics when those apply. Each step is awaited and followed by a wait
        /// pause. Prepare hides the later elements first, so nothing appears before its turn.
        /// </summary>
        IEnumerator Fill()
        {
            gameObject.SafePlayOneShot("event:/UI/M_UI_panneau_MISSION_REWARD");
            gameObject.SetActive(true);

            // The confirm prompt is registered through InvokeFunction with a delay of 2, not at
            // once.
            this.InvokeFunction(() => ControllerManager.ControllerHelper.SetAction1(ScriptLocalization.DlcHeretek.ActionConfirm, Mechanicus.Config.I2Localization.I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT), 2);
            Prepare();
            yield return new WaitForSeconds(wait);

            yield return SetupTechpriests();
            yield return new WaitForSeconds(wait);

            yield return SetupTroops();
            yield return new WaitForSeconds(wait);

            yield return SetupNecrons();
            yield return new WaitForSeconds(wait);

            yield return SetupObjectives();
            yield return new WaitForSeconds(wait);

            yield return SetupRewards();
            yield return new WaitForSeconds(wait);

            if (SaveManager.Get().dataArk.Settings.Awakening)
            {
                yield return SetupAwakening();
                yield return new WaitForSeconds(wait);
            }

            // The statistics panel is shown only when the controller is not a gamepad.
            if (ControllerManager.GetControllerType() != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                yield return SetupStatistics();
            }
            yield break;
        }

        /// <summary>
        /// Hides the objective, the status label, the data counter, the awakening phrase and the
        /// statistics until their steps run. It also sets both gauges to their starting values,
        /// from the story countdown and from the deployment's gauge, before any animation begins.
        /// </summary>
        void Prepare()
        {
            objective.gameObject.SetActive(false);
            labelMissionStatus.gameObject.SetActive(false);

            costHandlerMission.gameObject.SetActive(false);

            awakeGauge.Populate(SaveManager.Get().dataArk.story.OverallNecronCountdown);
            activityGauge.Populate(deployment.awakeGauge);

            labelAwakeningCloser.gameObject.SetActive(false);

            statsDispatcher.gameObject.SetActive(false);
        }

        /// <summary>
        /// Creates one entry per techpriest result, then shows them one by one, waitShort apart,
        /// and holds 1 second at the end. Three techpriests take 3 × 0.25 + 1 = 1.75 seconds.
        /// </summary>
        IEnumerator SetupTechpriests()
        {
            foreach (TechpriestData data in deployment.techpriestResult.Keys)
            {
                UIArkMechEndMissionTechpriestItem item = Instantiate(techpriestPrefab);
                item.Populate(data, deployment.techpriestResult[data]);
                techpriestContainer.Push(item.transform);
            }
            techpriests.SetActive(true);
            foreach (UIArkMechEndMissionTechpriestItem item in techpriestContainer.GetComponentsInChildren<UIArkMechEndMissionTechpriestItem>())
            {
                item.Show();
                yield return new WaitForSeconds(waitShort);
            }
            yield return new WaitForSeconds(1f);
            yield break;
        }

        IEnumerator SetupTroops()
        {
            foreach (EntityData data in deployment.troopResult.Keys)
            {
                // One entry is created per value in lifeCurrents, so a troop type whose list is
                // [3, 0] produces two entries, populated with 3 and 0.
                foreach (int lifes in deployment.troopResult[data].lifeCurrents)
                {
                    UIArkMechEndMissionTroopItem item = Instantiate(troopPrefab);
                    item.Populate(data, lifes);
                    troopContainer.Push(item.transform);
                }
            }
            troops.SetActive(true);
            foreach (UIArkMechEndMissionTroopItem item in troopContainer.GetComponentsInChildren<UIArkMechEndMissionTroopItem>())
            {
                item.Show();
                yield return new WaitForSeconds(waitShort);
            }
            yield return new WaitForSeconds(1f);
            yield break;
        }

        /// <summary>
        /// necronsKilled can repeat a type. Each occurrence reuses the container entry that already
        /// has that type, or instantiates a new one, then repopulates, pushes and shows it,
        /// followed by a wait pause. Types with no config are skipped without a pause.
        /// </summary>
        IEnumerator SetupNecrons()
        {
            necrons.SetActive(true);
            foreach (EntityDataBase.TYPE type in deployment.stats.necronsKilled)
            {
                UIArkMechEndMissionNecronItem item = null;
                foreach (Transform child in necronContainer.transform)
                {
                    UIArkMechEndMissionNecronItem iter = child.GetComponent<UIArkMechEndMissionNecronItem>();
                    if (iter != null && iter.type == type)
                    {
                        item = iter;
                        break;
                    }
                }
                EntityControllableDataBase necronConfig = AssetLibrary.Get<MechanicusLibrary>().necronsConfig.GetConfig(type);
                if (necronConfig == null) continue;
                item = item != null ? item : Instantiate(necronPrefab);
                item.Populate(necronConfig, type);
                necronContainer.Push(item.transform);
                item.Show(necronConfig);
                yield return new WaitForSeconds(wait);
            }
            yield return new WaitForSeconds(1f);
            yield break;
        }

        IEnumerator SetupObjectives()
        {
            objectives.SetActive(true);
            objective.gameObject.SetActive(true);

            if (deployment.Mission.primaryObjective != null)
            {
                gameObject.SafePlayOneShot("event:/UI/UI_MissionRewards/M_UI_MissionR_Objective_Quest");

                objective.Initialize(deployment.Mission.primaryObjective.GetObjective());
                objective.Refresh(deployment.missionState);
            }
            yield return new WaitForSeconds(1f);

            labelMissionStatus.gameObject.SetActive(true);
            // Any state other than SUCCESS is reported as failure, in red. SUCCESS is shown in
            // green, and both are shown in upper case.
            string status = deployment.missionState != MissionData.MISSION_STATE.SUCCESS ? ScriptLocalization.HUB.Mission_End_Status_Failure : ScriptLocalization.HUB.Mission_End_Status_Success;
            labelMissionStatus.GetComponent<TextMeshProUGUI>().color = deployment.missionState != MissionData.MISSION_STATE.SUCCESS ? Color.red : Color.green;
            labelMissionStatus.GetComponent<TextMeshProUGUI>().fontStyle = FontStyles.UpperCase;

            if (deployment.missionState == MissionData.MISSION_STATE.SUCCESS)
            {
                gameObject.SafePlayOneShot("event:/UI/UI_MissionRewards/M_UI_MissionR_Missions_Status_Success");
            }
            else
                gameObject.SafePlayOneShot("event:/UI/UI_MissionRewards/M_UI_MissionR_Missions_Status_Fail");

            labelMissionStatus.Launch(status);

            yield return new WaitForSeconds(1.5f);
            yield break;
        }

        /// <summary>
        /// Chooses the success or the failure reward display from the mission state. The two paths
        /// never both run.
        /// </summary>
        IEnumerator SetupRewards()
        {
            if (deployment.missionState == MissionData.MISSION_STATE.SUCCESS)
            {
                yield return SetupRewardsSuccess();
                yield break;
            }
            yield return SetupRewardsFailed();
            yield break;
        }

        IEnumerator SetupRewardsFailed()
        {
            // On failure, no reward entries are shown. Only the data counter appears, and only
            // when dataEarned is above zero.
            if (deployment.dataEarned <= 0) yield break;

            costHandlerMission.gameObject.SetActive(true);
            costHandlerMission.Initialize(deployment.dataEarned, false, true, false, false, null);
            yield return new WaitForSeconds(1f);
            yield break;
        }

        /// <summary>
        /// Builds every reward entry hidden and then reveals them in order. The pending blueprints,
        /// ship skills and troop blueprints are wrapped in reward objects and set up with false.
        /// The objective's other rewards are set up with true, skipping the three types already
        /// listed so nothing is shown twice. BeforeClose grants the same split.
        /// </summary>
        IEnumerator SetupRewardsSuccess()
        {
            List<MissionReward> currentRewards = new List<MissionReward>();
            if (deployment.Mission.primaryObjective != null && deployment.Mission.primaryObjective.rewards != null) currentRewards.AddRange(deployment.Mission.primaryObjective.rewards);
            foreach (Blueprint blueprint in SaveManager.Get().dataArk.story.GetPendingMissionRewardBlueprints(deployment.Mission))
            {
                MissionRewardBlueprint missionRewardBlueprint = new MissionRewardBlueprint(blueprint);
                UIReward rewardInstance = Instantiate(rewardPrefab);
                rewardInstance.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
                RectTransform rewardRectTransform = rewardInstance.GetComponent<RectTransform>();
                rewardRectTransform.SetParent(rewardContainer, false);
                rewardInstance.transform.localScale = Vector3.one;
                rewardInstance.Setup(missionRewardBlueprint, false);
                rewardInstance.Hide();
            }
            foreach (ShipSkill shipSkill in SaveManager.Get().dataArk.story.GetPendingMissionRewardShipSkills(deployment.Mission))
            {
                MissionRewardShipSkill missionRewardShipSkill = new MissionRewardShipSkill(shipSkill);
                UIReward rewardInstance = Instantiate(rewardPrefab);
                rewardInstance.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
                RectTransform rewardRectTransform = rewardInstance.GetComponent<RectTransform>();
                rewardRectTransform.SetParent(rewardContainer, false);
                rewardInstance.transform.localScale = Vector3.one;
                rewardInstance.Setup(missionRewardShipSkill, false);
                rewardInstance.Hide();
            }
            foreach (TroopBlueprint troop in SaveManager.Get().dataArk.story.GetPendingMissionRewardTroopBlueprints(deployment.Mission))
            {
                MissionRewardTroop missionRewardTroop = new MissionRewardTroop(troop);
                UIReward rewardInstance = Instantiate(rewardPrefab);
                rewardInstance.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
                RectTransform rewardRectTransform = rewardInstance.GetComponent<RectTransform>();
                rewardRectTransform.SetParent(rewardContainer, false);
                rewardInstance.transform.localScale = Vector3.one;
                rewardInstance.Setup(missionRewardTroop, false);
                rewardInstance.Hide();
            }
            foreach (MissionReward rewardCandidate in currentRewards)
            {
                if (rewardCandidate is MissionRewardBlueprint) continue;
                if (rewardCandidate is MissionRewardShipSkill) continue;
                if (rewardCandidate is MissionRewardTroop) continue;
                UIReward rewardInstance = Instantiate(rewardPrefab);
                rewardInstance.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
                RectTransform rewardRectTransform = rewardInstance.GetComponent<RectTransform>();
                rewardRectTransform.SetParent(rewardContainer, false);
                rewardInstance.transform.localScale = Vector3.one;
                rewardInstance.Setup(rewardCandidate, true);
                rewardInstance.Hide();
            }

            rewards.SetActive(true);
            // GetComponentsInChildren returns entries in hierarchy order, which here is the order
            // they were created above. Each entry plays the appearance sound and is followed by a
            // wait pause.
            foreach (UIReward item in rewardContainer.GetComponentsInChildren<UIReward>())
            {
                gameObject.SafePlayOneShot("event:/UI/UI_MissionRewards/M_UI_MissionR_Apparition_Rewards");
                item.Show();
                yield return new WaitForSeconds(wait);
            }

            costHandlerMission.gameObject.SetActive(true);
            // Unlike the failure path, this call passes true as the fifth argument and an
            // increment sound event where the failure path passes false and null.
            costHandlerMission.Initialize(deployment.dataEarned, false, true, false, true, "event:/UI/UI_MissionRewards/M_UI_MissionR_Blackstone_Increment");
            yield return new WaitForSeconds(1f);
            yield break;
        }

        IEnumerator SetupAwakening()
        {
            awakening.SetActive(true);

            // The awakening gauge's Fill is started but not awaited, so it runs at the same time
            // as the activity gauge's Unfill, which the step waits for before pausing.
            StartCoroutine(awakeGauge.Fill((int) deployment.awakeGauge.GetCurrentAlarmLevel()));
            yield return StartCoroutine(activityGauge.Unfill(deployment.awakeGauge));
            yield return new WaitForSeconds(wait);

            {
                gameObject.SafePlayOneShot("event:/UI/UI_MissionRewards/M_UI_MissionR_Awakening_Phrase");
                labelAwakeningCloser.gameObject.SetActive(true);
                // The typing speed is set before Launch, so the phrase is revealed at 200 letters
                // per second.
                labelAwakeningCloser.letterPerSeconds = 200;
                labelAwakeningCloser.Launch(string.Empty);
            }
            yield break;
        }

        /// <summary>
        /// Waits for the stats dispatcher to finish populating from the deployment stats, so Fill
        /// ends only after the statistics are fully shown.
        /// </summary>
        IEnumerator SetupStatistics()
        {
            statistics.SetActive(true);
            statsDispatcher.gameObject.SetActive(true);
            yield return StartCoroutine(statsDispatcher.Populate(deployment.stats));
            yield break;
        }
    }
}
