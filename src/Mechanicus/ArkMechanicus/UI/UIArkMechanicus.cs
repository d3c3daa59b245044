/*
 * Runs the ark hub screen: Awake copies the serialized references into static fields so other code
 * can reach the story manager, camera, nav and mission panel without a lookup. Init, which is
 * public and not called from this file, unlocks DLC blueprints, initializes every child window and
 * IInitializable, then starts either the intro tutorial or the return-from-deployment sequence.
 * The tutorial paths are chains of callbacks, where each step hands the next method to a dialog or
 * window as its completion callback. The reward path instead fills actionQueue, where each action
 * must call Next for the following one to run. Window switching goes through DisplaySectorUI,
 * whose coroutine records currentWindow, swaps the active windows and raises OnChangeScene.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.Platform;
using ZenveVik.TimeManager;
using ZenveVik.Utils.Fmod;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using Mechanicus.UI;
using Mechanicus.UI.Window;
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mechanicus.ArkMechanicus.UI {
    public class UIArkMechanicus : MonoBehaviour {
        /// <summary>
        /// Used only by LaunchRewardScreen. An action runs only after the previous one calls Next,
        /// so an action that never calls Next stops everything queued after it, including the final
        /// RemoveTemporaryLayer.
        /// </summary>
        private UIActionQueue actionQueue = new UIActionQueue();
        public const float transitionSpeed = 0.5f;

        [SerializeField] private UIArkMechNavButton navButtonDefault;

        /// <summary>
        /// These statics are filled in Awake from the ref fields and always point at the most
        /// recently awoken hub, so reading them before Awake gives null.
        /// </summary>
        public static UIArkMechanicus instance;
        public static UIArkMechNav uiNav;
        public static UIArkMechStoryManager storyManager;
        public static TutoLauncher tutoLauncher;
        public static UIArkMechCamera uiCamera;
        public static IArkMechWindow currentWindow;
        public static UIArkMechTechpriestMission uiTechpriestMission;


        /// <summary>
        /// Reset to false in OnDestroy so the lock does not carry over once the hub is destroyed;
        /// nothing in this class sets it to true.
        /// </summary>
        public static bool IsLocked {
            get; set;
        }

        [SerializeField] private GameObject HUD;

        [SerializeField] private UIArkMechStoryManager refStoryManager;
        [SerializeField] private TutoLauncher refTutoLauncher;
        [SerializeField] private UIArkMechCamera refUiCamera;
        [SerializeField] private UIArkMechResources refUiResources;
        [SerializeField] private UIArkMechTechpriestMission refUiTechpriestMission;
        [SerializeField] private UIArkMechNav refUiNav;
        [SerializeField] private UIArkMechAwakeningGauge awakeningGauge;
        [SerializeField] private ControllerHelper controllerHelper;

        [SerializeField] private GameObject firstSelectedObject;

        //Delegate
        public static event Action<IArkMechWindow> OnChangeScene;

        /// <summary>
        /// The story manager, tutorial launcher and camera objects are forced active here so they
        /// work even if they are disabled in the scene. The controller helper is registered with
        /// ControllerManager while its object starts hidden.
        /// </summary>
        private void Awake() {
            instance = this;

            storyManager = refStoryManager;
            storyManager.gameObject.SetActive(true);

            tutoLauncher = refTutoLauncher;
            tutoLauncher.gameObject.SetActive(true);

            uiCamera = refUiCamera;
            uiCamera.gameObject.SetActive(true);

            uiTechpriestMission = refUiTechpriestMission;

            uiNav = refUiNav;

            controllerHelper.gameObject.SetActive(false);
            ControllerManager.SetControllerHelper(controllerHelper);

            Shader.SetGlobalFloat("HUBNOOSPHERE", 1f);
        }

        /// <summary>
        /// Hides every direct child. Windows become visible again only through DisplaySectorUI or
        /// the explicit SetActive calls in the tutorial steps.
        /// </summary>
        private void Start() {
            //Hide all sectors
            foreach( Transform _child in transform) {
                _child.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The Heretek blueprint needs both the DLC and the HeretekDlc save setting, while the
        /// Omnissiah blueprint needs only the DLC.
        /// </summary>
        public void Init() {
            //Check unlocked items

            if (Platform.Get().HasDlc(DlcConfig.DLC_OMNISSIAH_EDITION)) {
                AssetLibrary.Get<MechanicusLibrary>().UnlockBlueprint(AssetLibrary.Get<MechanicusLibrary>().arcScourgeBlueprint);
            }
            if (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK_PLUS) && SaveManager.Get().dataArk.Settings.HeretekDlc) {
                AssetLibrary.Get<MechanicusLibrary>().UnlockBlueprint(AssetLibrary.Get<MechanicusLibrary>().powerAxeXenosDlcBonusBlueprint);
            }

            //Init UI
            var _arkMechWindows = GetComponentsInChildren<IArkMechWindow>(true);
            // Each window is activated just for its Init call and then hidden again, so no window
            // stays shown after setup.
            foreach( var _awindow in _arkMechWindows) {
                _awindow.GetGameObject().SetActive(true);
                _awindow.Init();
                _awindow.GetGameObject().SetActive(false);
            }

            // Passing true includes inactive objects, so components under the sectors hidden in
            // Start are initialized too; the HUD is searched separately after this.
            var _initializables = GetComponentsInChildren<IInitializable>(true);
            foreach( var _initializable in _initializables) {
                _initializable.Initialize();
            }

            var _initializablesHud = HUD.GetComponentsInChildren<IInitializable>(true);
            foreach( var _initializable in _initializablesHud) {
                _initializable.Initialize();
            }

            // The default nav button is pressed only when the ArkGlobal scene is already loaded.
            if (SceneManager.GetSceneByName("ArkGlobal").isLoaded) { //Didn't work without that hack!?
                navButtonDefault.DispatchArkMechNavButtonPressed();
            }

            Initialize();
        }

        private void OnDestroy() {
            IsLocked = false;
        }
        /// <summary>
        /// Runs last in Init so that windows and initializables are ready. It then picks one path:
        /// the intro tutorial if it is unfinished, otherwise the reward screen, which also handles
        /// the return from the tutorial mission.
        /// </summary>
        private void Initialize() {
            //Hide info if awakening is not enabled
            if (!SaveManager.Get().dataArk.Settings.Awakening) {
                awakeningGauge.Hide();
            }

            GetComponentInChildren<UIArkMechWindowMission>(true).SetupMissionButtons();

            //Init intro tutorial if not done
            if (!SaveManager.Get().dataArk.story.IsIntroTutorialEnded()) {
                // Chain: intro dialog, then the Agrolekh unlock window, then a second dialog, then
                // deployment. The intro context set here stays until IntroTutorialDeploy resets
                // all contexts.
                LaunchIntroTutorial();
            }
            else {
                LaunchRewardScreen();
            }
        }

        //Disable nav control to force player to follow step by step tutorial
        public void HideNavControl() {
            refUiNav.Hide();
        }
        //Disable nav control to force player to follow step by step tutorial
        public void HideResources() {
            refUiResources.Hide();
        }

        private void LaunchIntroTutorial() {
            GameContextSystem.SetContext(GameContextIntro.Instance, GameContextSystem.INDEX.MAIN);
            storyManager.StartStory(
                AssetLibrary.Get<StoryLibrary>().arkMech01Intro.messages,
                IntroTutorialUnlockSector
            );
        }

        private void IntroTutorialUnlockSector() {
            var _sectorWindow = UIArkMechanicusWindow.Open<UIWindowSector>(); //Show unlock window
            _sectorWindow.SetupSector(AssetLibrary.Get<MechanicusLibrary>().agrolekhSector);
            _sectorWindow.onClose = IntroTutorialDialog2;
            // The sector is saved as unlocked as soon as its window opens, not when the window
            // closes.
            SaveManager.Get().dataArk.story.AddUnlockedSector(AssetLibrary.Get<MechanicusLibrary>().agrolekhSector);
        }

        private void IntroTutorialDialog2() {
            storyManager.StartStory(
                AssetLibrary.Get<StoryLibrary>().arkMech02Intro.messages,
                IntroTutorialDeploy
            );
        }

        private void IntroTutorialDeploy() {
            // deploy
            GameContextSystem.ResetContexts(true);
            TutoLauncher.LaunchDeploy();
        }

        /// <summary>
        /// When the finished deployment is the tutorial dungeon, the scripted return chain runs
        /// instead of rewards. Otherwise the queue is built in this order: push a temporary context
        /// layer; if a mission was played, the reward window, one window per new canticle and
        /// analytics; if the intro is over, sector unlocks, the achievement check and an autosave;
        /// finally pop the layer.
        /// </summary>
        private void LaunchRewardScreen() {
            Deployment _deployment = SaveManager.Get().dataArk.currentDeployment;



            //Special case for start/end of game starting tutorial, need to go back to dialog
            if (_deployment != null && _deployment.Mission != null && _deployment.Mission == AssetLibrary.Get<StoryLibrary>().tutorialDungeon.mission) {
                BackFromTutorialMission(_deployment);
            }
            else {
                // Logged before the deployment's stats are merged in below.
                SaveManager.Get().dataArk.gameStats.LogStats(); //During dungeon we only work on stats

                // Clearing first drops any actions left over from an earlier run.
                actionQueue.Clear();
                bool needAutoSave = false;

                actionQueue.EnqueueAction(() => {
                    GameContextSystem.AddTemporaryLayer();
                    actionQueue.Next();
                });

                //Reward window
                if (_deployment != null && _deployment.Mission != null) {
                    needAutoSave = true; //No need to save if a player didn't played something

                    // The deployment is added to the history in the save before any window is
                    // shown.
                    SaveManager.Get().dataArk.deployments.Add(_deployment);

                    StatsContainer _oldstats = SaveManager.Get().dataArk.gameStats;
                    // The canticle check below reads the merged totals, so a threshold crossed
                    // only by adding this deployment counts as a new unlock.
                    StatsContainer _newStats = _oldstats + _deployment.stats;
                    
                    SaveManager.Get().dataArk.gameStats = _newStats;

                    //Check for new canticle unlocked
                    var _canticlesUnlocked = AssetLibrary.Get<MechanicusLibrary>().canticleConfig.GetAllCanticles().FindAll((Canticle c) => {
                        return c.IsUnlocked(SaveManager.Get().dataArk.gameStats);
                    });

                    var _canticlesOwned = SaveManager.Get().dataArk.canticles.owneds.ToList();

                    // Only canticles whose condition now holds and that are not already owned are
                    // kept. They are added to the save immediately, so one that was already owned
                    // is never announced again.
                    var _unlockedCanticles = _canticlesUnlocked.FindAll((Canticle c) => {
                        return  !_canticlesOwned.Contains(c);
                    });

                    foreach (var _canticle in _unlockedCanticles) {
                        SaveManager.Get().dataArk.canticles.owneds.Add(_canticle);
                    }

                    actionQueue.EnqueueAction(() => {
                        ArkMechanicusConfig.ForceRefresh();
                        // When the reward window closes, an empty techpriest team leads to the
                        // permadeath window and then the defeat ending. Next is not called on that
                        // branch, so the rest of the queue does not run.
                        UIArkMechRewardWindow _urwv = UIArkMechanicusWindow.OpenReward(_deployment);
                        _urwv.onClose = () => {
                            //If all of ours techpriests died it's game over
                            if (SaveManager.Get().dataArk.team.techpriestsData.Count == 0) {
                                var _udw = UIArkMechanicusWindow.OpenPermadeath();
                                _udw.onClose = () => {
                                    FmodConfig.StopMusic(3f);

                                    Platform.Get().AnalyticsGameOver("defeat_permadeath");
                                    UILoading.Instance.GoTo(GameStateConfig.endingDefeat);
                                };
                            }
                            else {
                                // A mission is recorded as done only when at least one techpriest
                                // survived.
                                SaveManager.Get().dataArk.story.AddMissionDone(_deployment, _deployment.Mission, _deployment.missionState);
                                actionQueue.Next();
                            }
                        };
                    });

                    //Open new canticle unlocked window if any
                    foreach (var _unlockedCanticle in _unlockedCanticles) {
                        // Each action keeps its own canticle. isLast is set only on the window for
                        // the final entry of _unlockedCanticles.
                        Canticle _unlocked = _unlockedCanticle;
                        actionQueue.EnqueueAction(() => {
                            var _cuw = UIArkMechanicusWindow.Open<UIWindowCanticleUnlock>();
                            _cuw.Populate(_unlocked);
                            _cuw.onClose = actionQueue.Next;

                            if( _unlockedCanticle == _unlockedCanticles.Last() ) {
                                _cuw.isLast = true;
                            }
                        });

                        // Adds a 0.2 s pause after each canticle window, including the last one.
                        actionQueue.EnqueueAction(() => {
                            TimeManager.Delay(0.2f, actionQueue.Next);
                        });
                    }

                    ReportLevelComplete(_deployment, _unlockedCanticles.Count);
                }

                // Sector unlocks, the achievement and the autosave happen only after the intro
                // tutorial has ended.
                if (SaveManager.Get().dataArk.story.IsIntroTutorialEnded()) {
                    // This action builds its per-sector steps only when it runs, so the sectors
                    // checked are the ones pending at that moment. After enqueuing them it calls
                    // Next itself to move on.
                    actionQueue.EnqueueAction(() => {
                        //Check for new sectors
                        foreach (var _sectorD in SaveManager.Get().dataArk.story.GetSectorsToUnlock().ToList()) {
                            var _sector = _sectorD; //Fuck you Unity
                                                    //Check for new sector cine
                            if (!_sector.displayUnlockPopup) {
                                continue;
                            }

                            //Display cine
                            if (_sector.introductionDialog != null && _sector.introductionDialog.Count > 0) {
                                actionQueue.EnqueueAction(() => {
                                    storyManager.StartStory(_sector.introductionDialog, actionQueue.Next, true, true);
                                });
                            }

                            //Display unlock window
                            actionQueue.EnqueueAction(() => {
                                var _sectorWindow = UIArkMechanicusWindow.Open<UIWindowSector>(); //Show unlock window
                                _sectorWindow.SetupSector(_sector);
                                _sectorWindow.onClose = actionQueue.Next;
                                SaveManager.Get().dataArk.story.AddUnlockedSector(_sector);
                            });
                        }

                        //Achievement after some missions
                        actionQueue.EnqueueAction(() => {
                            // The base achievement unlocks once OverallNecronCountdown reaches 50
                            // or more, for example at 50 but not at 49.
                            if(SaveManager.Get().dataArk.story.OverallNecronCountdown >= 50) {
                                Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_9);
                            }

                            GetComponentInChildren<UIArkMechWindowMission>(true).SetupMissionButtons(); //Refresh mission backgrounds
                            actionQueue.Next();
                        });

                        // needAutoSave is true only when a deployment with a mission was
                        // processed, so returning without playing writes no autosave.
                        if( needAutoSave ) {
                            actionQueue.EnqueueAction(() => {
                                ArkMechanicusManager.AutosaveMeta(SaveManager.GetAutosaveState(), true);
                                actionQueue.Next();
                            });
                        }

                        actionQueue.Next();
                    });
                }

                // Removes the layer pushed by the first queued action.
                actionQueue.LastAction(() => {
                    GameContextSystem.RemoveTemporaryLayer();
                    actionQueue.Next();
                });

                // Nothing runs until this first Next starts the queue.
                actionQueue.Next();
            }
        }

        /// <summary>
        /// Does nothing without a deployment or mission. A troop counts once for each zero in its
        /// lifeCurrents, so one troop entry with [0, 5, 0] adds 2 to troops_killed. A techpriest
        /// counts once when its entry is marked dead.
        /// </summary>
        private void ReportLevelComplete(Deployment pDeployment, int pCanticlesUnlocked) {
            if (pDeployment == null) {
                return;
            }

            if (pDeployment.Mission == null) {
                return;
            }

            string _missionName = pDeployment.Mission.name;

            //Check how many techpriest died
            int _nbTechpriestKilled = 0;
            if( pDeployment.techpriestResult != null ) {
                foreach(var _tpDeploy in pDeployment.techpriestResult) {
                    if(_tpDeploy.Value != null && _tpDeploy.Value.dead) {
                        _nbTechpriestKilled++;
                    }
                }
            }

            //Check how many non techpriest died
            int _nbTroopKilled = 0;
            if (pDeployment.troopResult != null) {
                foreach (var _tpDeploy in pDeployment.troopResult) {
                    if (_tpDeploy.Value != null && _tpDeploy.Value.lifeCurrents != null ) {
                        foreach(var _lifeCurrent in _tpDeploy.Value.lifeCurrents) {
                            if(_lifeCurrent == 0) {
                                _nbTroopKilled++;
                            }
                        }
                    }
                }
            }

            // Totals fall back to 0 when the result maps or stats are null, and the awakening
            // alarm level is sent as an int.
            var _eventParameter = new Dictionary<string, object>
            {
                {"awakening", (int)pDeployment.awakeGauge.GetCurrentAlarmLevel()},
                {"canticles_unlocked", pCanticlesUnlocked},
                {"blackstone_found", pDeployment.DataEarnedTotal},
                {"techpriests_total", pDeployment.techpriestResult == null ? 0 : pDeployment.techpriestResult.Count},
                {"techpriests_killed", _nbTechpriestKilled},
                {"troops_total", pDeployment.troopResult == null ? 0 : pDeployment.troopResult.Count},
                {"troops_killed", _nbTroopKilled},
                {"necrons_killed", (pDeployment.stats == null ? 0 : pDeployment.stats.kills)}
            };

            //Give info to analytics
            if ( pDeployment.missionState == MissionData.MISSION_STATE.SUCCESS) {
                Platform.Get().AnalyticsLevelComplete(_missionName, _eventParameter);
            }
            else {
                Platform.Get().AnalyticsLevelFail(_missionName, _eventParameter);
            }
        }

        /// <summary>
        /// Resets blackstone to the starting amount and shows the shop sector in place of the
        /// mission sector. It then starts the chain: main-goal dialog 1, the optional awakening
        /// tutorial, dialog 2, the Ekropis unlock, a glitch, then BackFromTutorialMissionEnd. On
        /// this path the deployment gets no reward window and is not added to the history;
        /// currentDeployment is cleared once the chain has started.
        /// </summary>
        private void BackFromTutorialMission(Deployment pDeployment) {
            GameContextSystem.SetContext(GameContextIntro.Instance, GameContextSystem.INDEX.MAIN);

            ArkMechanicusConfig.ResourceDataOwned = GameplayConfig.GetBlackstoneStart();

            ArkMechanicusManager.GetSector<ArkMechSectorMission>().GetGameObject().SetActive(false);
            ArkMechanicusManager.GetSector<ArkMechSectorShop>().GetGameObject().SetActive(true);
            ((IArkMechSector)ArkMechanicusManager.GetSector<ArkMechSectorShop>()).Select();

            //Rescue +  unlock sector
            BackFromTutorialMissionUnlockMainGoal1();

            SaveManager.Get().dataArk.currentDeployment = null;
        }

        private void BackFromTutorialMissionUnlockMainGoal1() {
            List<StoryManager.StoryMessage> _dialog = AssetLibrary.Get<StoryLibrary>().arkMechMainGoalDialog1.messages;
            storyManager.StartStory(_dialog, BackFromTutorialMissionUnlockMainGoal2);
        }

        private void BackFromTutorialMissionUnlockMainGoal2() {
            // With awakening disabled, the gauge and its tutorial are skipped and the chain goes
            // straight to dialog 2.
            if (!SaveManager.Get().dataArk.Settings.Awakening) {
                BackFromTutorialMissionUnlockMainGoal3();
                return;
            }
            awakeningGauge.Show();
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().tutoHubActionsAwakening.messages, SaveManager.Get().dataArk.story.tutoHubActionsAwakening, BackFromTutorialMissionUnlockMainGoal3);
        }

        private void BackFromTutorialMissionUnlockMainGoal3() {
            List<StoryManager.StoryMessage> _dialog = AssetLibrary.Get<StoryLibrary>().arkMechMainGoalDialog2.messages;
            storyManager.StartStory(_dialog, BackFromTutorialMissionUnlockSector, false, true);
        }

        private void BackFromTutorialMissionUnlockSector() {

            UIWindowSector _sectorWindow = UIArkMechanicusWindow.Open<UIWindowSector>();
            // As in the intro, Ekropis is saved as unlocked when the window opens; closing the
            // window continues the chain.
            _sectorWindow.SetupSector(AssetLibrary.Get<MechanicusLibrary>().ekropisSector);
            _sectorWindow.onClose = BackFromTutorialMissionGoToMission;

            SaveManager.Get().dataArk.story.AddUnlockedSector(AssetLibrary.Get<MechanicusLibrary>().ekropisSector);
        }

        private void BackFromTutorialMissionGoToMission() {
            uiCamera.Glitch();
            // The 0.25 s wait lets the camera glitch play before the sectors switch.
            TimeManager.Delay(0.25f, BackFromTutorialMissionEnd);
        }

        /// <summary>
        /// Undoes BackFromTutorialMission: contexts are reset, the mission sector is shown instead
        /// of the shop, and the nav, resources and techpriest panel reappear. It then marks the
        /// return as done in the save and autosaves.
        /// </summary>
        private void BackFromTutorialMissionEnd() {
            //Back to normal
            GameContextSystem.ResetContexts(true);

            ArkMechanicusManager.GetSector<ArkMechSectorMission>().GetGameObject().SetActive(true);
            ArkMechanicusManager.GetSector<ArkMechSectorShop>().GetGameObject().SetActive(false);

            //Update save
            SaveManager.Get().dataArk.story.EndBackFromTutorial();

            uiNav.Show();
            refUiResources.Show();
            refUiTechpriestMission.Show();

            GetComponentInChildren<UIArkMechWindowMission>(true).SetupMissionButtons(); //Refresh mission backgrounds


            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().tutoHubMissions.messages, SaveManager.Get().dataArk.story.tutoHubMissions);

            //Save current state
            ArkMechanicusManager.AutosaveMeta(SaveManager.GetAutosaveState(), true);
        }

        /// <summary>
        /// Returns the first T under the hub, inactive ones included. It needs instance, which is
        /// set in Awake.
        /// </summary>
        public static T GetWindow<T>() where T : IArkMechWindow {
            return instance.GetComponentInChildren<T>(true);
        }

        /// <summary>
        /// Uses currentWindow when no window is passed. The sound plays only if a window with a
        /// GameObject is found, but the camera glitch always plays.
        /// </summary>
        public static void Glitch(IArkMechWindow window = null) {
            if (window == null) {
                window = currentWindow;
            }

            if (window != null) {
                if (window.GetGameObject() != null) {
                    window.GetGameObject().SafePlayOneShotAttached("event:/SFX/Glitch/M_HUB_Glitch");
                }
            }

            uiCamera.Glitch();
        }

        /// <summary>
        /// The coroutine runs on instance, and Unity will not start a coroutine on an inactive
        /// object, so this does nothing after HideSectorsUI until ShowSectorsUI is called.
        /// </summary>
        public static void DisplaySectorUI(IArkMechWindow window, bool glitch = false) {
            if (glitch) {
                Glitch(window);
            }

            instance.StartCoroutine(ChangeSceneUI(window, glitch));
        }

        /// <summary>
        /// The null check lets this be called when no hub has been created yet.
        /// </summary>
        public static void HideSectorsUI() {
            if(instance == null) {
                return;
            }

            instance.gameObject.SetActive(false);
            instance.HUD.SetActive(false);
        }

        public static void ShowSectorsUI() {
            if (instance == null) {
                return;
            }
            instance.gameObject.SetActive(true);
            instance.HUD.SetActive(true);
        }

        /// <summary>
        /// currentWindow and BeforeOpen are set before the glitch wait, so Glitch calls during that
        /// wait use the new window. Without includeInactive, only active windows are found, and
        /// each one reporting IsEnable gets Leave and is hidden. If the target was already active
        /// and enabled, it too gets Leave and is hidden before being shown and selected again.
        /// </summary>
        private static IEnumerator ChangeSceneUI(IArkMechWindow window, bool glitch = false) {
            currentWindow = window;

            window.BeforeOpen();

            if (glitch) {
                yield return new WaitForSeconds(0.25f);
            }

            IArkMechWindow[] currentArkMechWindow = instance.GetComponentsInChildren<IArkMechWindow>();
            foreach (var awindow in currentArkMechWindow) {
                if (awindow.IsEnable()) {
                    awindow.Leave();
                    awindow.GetGameObject().SetActive(false);
                }
            }


            window.GetGameObject().SetActive(true);
            window.Select();

            // Listeners are told only after the new window is active and selected.
            OnChangeScene?.Invoke(window);

            yield return 0;
        }
    }
}
