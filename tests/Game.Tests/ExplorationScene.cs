using System;
using System.Collections.Generic;
using System.Linq;
using Mechanicus;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Config;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Game;
using Mechanicus.Saves;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZenveVik.Engine3D;
using ZenveVik.Inputs;
using ZenveVik.Platform;
using AssetLibrary = ZenveVik.AssetLibrary.AssetLibrary;

namespace Game.Tests
{
    /// <summary>
    /// What the exploration needs, made as the game's scenes and data assets would hold it: the
    /// store platform, the player assets and the libraries (kept across scene loads), a campaign
    /// save with a deployment, the save database and the loading screen; the objects of the
    /// Exploration scene (camera rigs, dungeon and battle managers), of the dungeon UI scene (the
    /// interface panels and windows) and of the battle room scenes appear when those scenes load.
    /// </summary>
    public sealed class ExplorationScene : IDisposable
    {
        /// <summary>Inactive root of the prefabs: they keep their own active flag but never wake up.</summary>
        public readonly GameObject assets;
        public readonly Player mechanicus;
        public readonly Player necron;
        public readonly DungeonEvent doorEvent;
        public DungeonEvent startEvent { get; private set; }
        public readonly MissionLibrary missionLibrary;
        public readonly StoryLibrary story;
        public readonly Steam Platform;

        readonly List<string> logged = new List<string>();
        readonly DungeonEventConfig events;
        readonly Dictionary<string, System.Action<Scene>> roomScenes = new Dictionary<string, System.Action<Scene>>();

        /// <summary>Data assets made so far, listed in the save database when the scenes load.</summary>
        readonly List<UnityEngine.Object> dataAssets = new List<UnityEngine.Object>();

        public ExplorationScene()
        {
            // As the start scene does: the store platform; the game is at the main menu.
            Platform = new Steam();
            ZenveVik.Platform.Platform.Initialize(Platform, new SteamConfig());
            GameStateConfig.Current = GameStateConfig.mainMenu;
            Application.logMessageReceived += OnLog;
            SceneManager.sceneLoaded += OnSceneLoaded;

            SaveManager.RefreshSaveStates();
            SaveManager.New();
            SaveManager.Get().dataArk.Settings.AwakeningRoom = 2;

            // Assets and libraries are kept across the scene loads of the game.
            assets = new GameObject("Assets");
            assets.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(assets);

            mechanicus = NewPlayer("Mechanicus", Faction.TYPE.MECHANICUS);
            necron = NewPlayer("Necron", Faction.TYPE.NECRON);
            Persistent("DungeonLibrary").AddComponent<DungeonLibrary>().players = new List<Player> { mechanicus, necron };

            startEvent = NewEvent<NodeDungeonEventEmpty>("Start", DungeonEvent.TYPE.EMPTY);
            startEvent.noDialog = true;
            doorEvent = NewEvent<NodeDungeonEventDoor>("Door", DungeonEvent.TYPE.DOOR);
            doorEvent.noDialog = true;
            doorEvent.noDialogActions.Add(new DungeonEventDialogActionDoor());

            events = ScriptableObject.CreateInstance<DungeonEventConfig>()
                .Set("openedDoorEvent", doorEvent)
                .Set("startEvents", new List<DungeonEvent> { startEvent });
            MechanicusLibrary mechanicusLibrary = Persistent("MechanicusLibrary").AddComponent<MechanicusLibrary>();
            mechanicusLibrary.gameplayConfig = ScriptableObject.CreateInstance<GameplayConfig>();
            mechanicusLibrary.customizationTechpriest = ScriptableObject.CreateInstance<CustomizationTechpriest>();
            mechanicusLibrary.customizationTechpriest.prefabModel = Prefab<CustomizationTechpriestModel>("TechpriestModel");
            missionLibrary = Persistent("MissionLibrary").AddComponent<MissionLibrary>();
            missionLibrary.events = events;

            // The tutorials of the exploration, shipped without lines: none shows.
            story = Persistent("StoryLibrary").AddComponent<StoryLibrary>();
            foreach (System.Reflection.FieldInfo field in typeof(StoryLibrary).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                if (field.FieldType == typeof(StoryDialog))
                {
                    field.SetValue(story, ScriptableObject.CreateInstance<StoryDialog>());
                }
            }

            GameObject hudLife = new GameObject("HudEntityLife");
            hudLife.AddComponent<RectTransform>();
            hudLife.transform.SetParent(assets.transform);
            Persistent("UILibrary").AddComponent<UILibrary>().prefabHudEntityLife = DungeonUiScene.Link(hudLife.AddComponent<HUDEntityLife>());

            VFXLibrary vfx = Persistent("VFXLibrary").AddComponent<VFXLibrary>();
            vfx.highlightGridNodeRed = Prefab<VFX>("HighlightRed");
            vfx.highlightGridNodeBlue = Prefab<VFX>("HighlightBlue");

            GameObject pointer = new GameObject("PointerMechanicus");
            pointer.transform.SetParent(assets.transform);
            Persistent("UIDungeonLibrary").AddComponent<UIDungeonLibrary>().prefabPointerMechanicus = pointer.AddComponent<NodeDungeonPointer>();
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        /// <summary>A prefab as an asset holds it, under the inactive root.</summary>
        T Prefab<T>(string name) where T : Component
        {
            GameObject prefab = new GameObject(name);
            prefab.transform.SetParent(assets.transform);
            return prefab.AddComponent<T>();
        }

        static GameObject Persistent(string name)
        {
            GameObject go = new GameObject(name);
            UnityEngine.Object.DontDestroyOnLoad(go);
            return go;
        }

        //------------------------------------------------------------------------------------------
        // Data assets
        //------------------------------------------------------------------------------------------

        Player NewPlayer(string name, Faction.TYPE type)
        {
            Faction faction = ScriptableObject.CreateInstance<Faction>();
            faction.type = type;
            faction.relations = new Faction.FactionRelation[0];
            Player player = ScriptableObject.CreateInstance<Player>().Set("faction", faction);
            player.name = name;
            player.isControllable = type == Faction.TYPE.MECHANICUS;
            Asset(faction);
            return Asset(player);
        }

        /// <summary>An event whose node prefab holds a Node and the event component T.</summary>
        public DungeonEvent NewEvent<T>(string name, DungeonEvent.TYPE type) where T : Component, INodeDungeonEvent
        {
            GameObject prefab = new GameObject(name);
            prefab.transform.SetParent(assets.transform);
            prefab.AddComponent<Node>();
            DungeonEvent dungeonEvent = ScriptableObject.CreateInstance<DungeonEvent>();
            dungeonEvent.name = name;
            dungeonEvent.type = type;
            dungeonEvent.node = prefab.AddComponent<T>();
            return Asset(dungeonEvent);
        }

        /// <summary>A generic event opening on a start dialog with the given choices.</summary>
        public DungeonEvent NewDialogEvent(string name, params DungeonEventDialogChoice[] choices)
        {
            DungeonEvent dungeonEvent = NewEvent<NodeDungeonEventDefault>(name, DungeonEvent.TYPE.GENERIC);
            dungeonEvent.illustration = new Sprite();
            dungeonEvent.startDialog = NewDialog(DungeonEventDialog.ID.START, choices);
            return dungeonEvent;
        }

        public static DungeonEventDialog NewDialog(DungeonEventDialog.ID id, params DungeonEventDialogChoice[] choices)
        {
            return new DungeonEventDialog
            {
                id = id,
                descriptions = new List<DungeonEventDialogDescription> { new DungeonEventDialogDescription { description = "Events/" + id } },
                choices = choices.ToList()
            };
        }

        public static DungeonEventDialogChoice Choice(string name, params DungeonEventDialogAction[] actions)
        {
            return new DungeonEventDialogChoice { choiceName = name, actions = actions.ToList() };
        }

        /// <summary>The event the start room of every dungeon gets.</summary>
        public void UseStartEvent(DungeonEvent dungeonEvent)
        {
            startEvent = dungeonEvent;
            events.Set("startEvents", new List<DungeonEvent> { dungeonEvent });
        }

        /// <summary>The modifiers the awakening draws from when it reaches a level.</summary>
        public void UseModifiers(params DungeonModifier[] modifiers)
        {
            missionLibrary.modifiers = ScriptableObject.CreateInstance<DungeonModifierConfig>().Set("modifiers", modifiers.ToList());
            foreach (DungeonModifier modifier in modifiers)
            {
                Asset(modifier);
            }
        }

        /// <summary>A dialog action of fixed amount, as its asset sets it.</summary>
        public static T Overridden<T>(T action, string flag, string field, int value) where T : DungeonEventDialogAction
        {
            return action.Set(flag, true).Set(field, value);
        }

        /// <summary>A mission whose primary objective is to complete the given events.</summary>
        public Mission NewMission(params DungeonEvent[] objectiveEvents)
        {
            Mission mission = ScriptableObject.CreateInstance<Mission>();
            mission.name = "Mission";
            mission.overrideSeed = true;
            mission.seed = 1234;
            mission.primaryObjective = new MissionObjective
            {
                objective = new ObjectiveCompleteSpecificsEvents { dungeonEvents = objectiveEvents.ToList() }
            };
            return Asset(mission);
        }

        /// <summary>The data of a skitarii ranger of the ark, with its unit prefab.</summary>
        public EntityData NewRanger(int health)
        {
            return EntityData.Create(NewUnit<SkitariiRangerDataBase, NodeSkitariiRanger>("Ranger", health, out _));
        }

        /// <summary>The data of a heretek techpriest, with its unit prefab and its look, fighting for the necrons.</summary>
        public XenariteTechpriestDataBase NewXenariteTechpriest(int health)
        {
            XenariteTechpriestDataBase heretekBase = NewUnit<XenariteTechpriestDataBase, NodeXenariteTechpriest>("Heretek", health, out NodeXenariteTechpriest node);
            node.gameObject.AddComponent<NodeRenderer3D>();
            node.data.player = necron;
            heretekBase.info = Asset(ScriptableObject.CreateInstance<TechpriestInfo>());
            return heretekBase;
        }

        /// <summary>The data asset of a unit kind and the prefab of its node, under the inactive root.</summary>
        T NewUnit<T, TNode>(string name, int health, out TNode node) where T : EntityControllableDataBase where TNode : Component
        {
            GameObject prefab = new GameObject(name);
            prefab.transform.SetParent(assets.transform);
            prefab.AddComponent<Node>();
            prefab.AddComponent<UniqueId>();
            node = prefab.AddComponent<TNode>();
            T data = Asset(ScriptableObject.CreateInstance<T>());
            data.name = name;
            data.prefabEntity = prefab;
            data.life = new EntityLife().Set("health", health);
            return data;
        }

        /// <summary>The deployment the ark's mission screen makes before the expedition starts.</summary>
        public Deployment Deploy(Mission mission, params EntityData[] troops)
        {
            Deployment deployment = new Deployment(troops.ToList(), new List<Canticle>(), mission);
            SaveManager.Get().dataArk.currentDeployment = deployment;
            return deployment;
        }

        /// <summary>Lists a data asset the saves may refer to.</summary>
        public T Asset<T>(T asset) where T : UnityEngine.Object
        {
            dataAssets.Add(asset);
            return asset;
        }

        //------------------------------------------------------------------------------------------
        // Scenes
        //------------------------------------------------------------------------------------------

        /// <summary>
        /// The ark's mission screen sends the squad: the loading screen takes the game to the
        /// dungeon, whose Exploration scene starts the expedition; runs until the squad waits in
        /// the start room.
        /// </summary>
        public void Enter()
        {
            GoToDungeon();
            Xunit.Assert.True(RunUntilIdle(), "The expedition did not start: " + string.Join("\n", Faults));
        }

        /// <summary>The loading screen starts taking the game to the dungeon.</summary>
        public void GoToDungeon()
        {
            LoadPersistentScenes();
            UILoading.Instance.GoTo(GameStateConfig.dungeon);
        }

        /// <summary>
        /// The pause menu loads the save of the slot as it does for a dungeon save: the loading
        /// screen reloads the Exploration scene, which resumes the saved expedition; runs until
        /// the player has the hand. A saved battle is played on inside the load, whose end it does
        /// not wait for: it has resumed once its deployment waits for the player.
        /// </summary>
        public void LoadSave(int index)
        {
            GameLoadSaveState.Load(index, out SaveResult result);
            Xunit.Assert.True(result.state == SaveResult.STATE.SUCCESS, result.error);
            GameObject before = DungeonManager.go;
            UILoading.Instance.GoTo(GameStateConfig.dungeon, () => DungeonManager.isLoadingSave = true);
            bool resumed = EngineLoop.RunUntil(() => DungeonManager.go != null && DungeonManager.go != before
                && (!DungeonManager.isLoadingSave || EngineTest.CurrentTask() is TaskBattleDeployMechanicusEntities), 600) && Settle();
            Xunit.Assert.True(resumed, "The expedition did not resume: " + string.Join("\n", Faults));
        }

        /// <summary>
        /// What stays loaded for the whole game: the save database and the loading screen.
        /// </summary>
        void LoadPersistentScenes()
        {
            if (UILoading.Instance != null)
            {
                return;
            }

            UnityEngine.Object.DontDestroyOnLoad(EngineTest.SaveDataBase(dataAssets));

            GameObject loading = new GameObject("UILoading");
            loading.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(loading);
            loading.AddComponent<CanvasGroup>();
            loading.AddComponent<UILoading>();
            loading.SetActive(true);
        }

        static CameraContainer CameraRig(string name, Scene scene)
        {
            GameObject rig = new GameObject(name);
            rig.SetActive(false);
            SceneManager.MoveGameObjectToScene(rig, scene);
            GameObject pivot = new GameObject("Pivot");
            pivot.transform.SetParent(rig.transform);
            GameObject lens = new GameObject("Camera");
            lens.tag = "MainCamera";
            lens.transform.SetParent(pivot.transform);
            lens.transform.localPosition = new Vector3(0f, 0f, -40f);
            CameraContainer camera = rig.AddComponent<CameraContainer>();
            camera.mainCamera = lens.AddComponent<Camera>();
            camera.Set("pivot", pivot.transform);
            return camera;
        }

        /// <summary>
        /// The objects of the scenes, as their files hold them: the Exploration scene has the
        /// camera rigs, the dungeon manager and the battle manager with its path-finding grid; the
        /// dungeon UI scene has the interface; a battle room scene has its room.
        /// </summary>
        void OnSceneLoaded(Scene loaded, LoadSceneMode mode)
        {
            if (roomScenes.TryGetValue(loaded.name, out System.Action<Scene> content))
            {
                content(loaded);
                return;
            }

            if (loaded.name == SceneConfig.DUNGEON_UI_SCENE_NAME)
            {
                BuildInterface(loaded);
                return;
            }

            if (loaded.name != "Exploration")
            {
                return;
            }

            CameraContainer camera = CameraRig("CameraContainer", loaded);
            CameraContainer battleCamera = CameraRig("BattleCameraContainer", loaded);

            GameObject battle = new GameObject("BattleManager");
            battle.SetActive(false);
            SceneManager.MoveGameObjectToScene(battle, loaded);
            AstarPath astar = battle.AddComponent<AstarPath>();
            GridGraph graph = new GridGraph { width = 8, depth = 8 };
            astar.data.graphs = new NavGraph[] { graph };
            graph.name = GridManager.GRID.Grid_1x1.ToString();
            graph.Scan();
            battle.AddComponent<BattleManager>().Set("engine", new BattleManager.Engine3D { containerCamera = battleCamera })
                .Set("gridManager", battle.AddComponent<GridManager>().Set("astarPath", astar))
                .Set("turnManager", battle.AddComponent<TurnManager>());

            GameObject dungeon = new GameObject("DungeonManager");
            dungeon.SetActive(false);
            SceneManager.MoveGameObjectToScene(dungeon, loaded);
            dungeon.AddComponent<DungeonManager>().Set("engine", new DungeonManager.Engine3D { containerCamera = camera });

            camera.gameObject.SetActive(true);
            battleCamera.gameObject.SetActive(true);
            battle.SetActive(true);
            dungeon.SetActive(true);
        }

        /// <summary>The panels of the dungeon interface that the expedition and a battle's deployment draw on.</summary>
        static readonly System.Type[] Panels =
        {
            typeof(UIExploControl), typeof(UIExploCanticle), typeof(UIExploInitiative), typeof(UIExploTeamIndicator), typeof(UIExploEvent),
            typeof(UIExploEventEnd), typeof(UIExploEventsPreview), typeof(UIObjectives), typeof(UIObjectiveStart), typeof(UIBtnCharacter),
            typeof(UICognitionPoints), typeof(UIContainerCommon), typeof(UINecronAwakening), typeof(UIResourceBlackstone), typeof(UIBattleDeploy),
            typeof(UIControl), typeof(UITurnEntities), typeof(UIBtnEndTurn), typeof(UIBtnDelay), typeof(UISkills), typeof(UISkillInfoContainer)
        };

        /// <summary>
        /// The DungeonUI scene: the UIManager with its panels, its windows and its controller hint
        /// bar, each reference of the panels set to an object of its own.
        /// </summary>
        static void BuildInterface(Scene loaded)
        {
            GameObject root = DungeonUiScene.UiRoot();
            SceneManager.MoveGameObjectToScene(root, loaded);
            foreach (System.Type panel in Panels)
            {
                GameObject go = new GameObject(panel.Name);
                go.AddComponent<RectTransform>();
                go.transform.SetParent(root.transform, false);
                DungeonUiScene.Link(go.AddComponent(panel));
            }
            // The awakening popup opens as a panel.
            DungeonUiScene.Link(root.GetComponentInChildren<UINecronAwakening>(true).gameObject.AddComponent<UIPanel>());
            DungeonUiScene.UiManager(root);
        }

        /// <summary>
        /// A battle room: its data, and its scene holding the room with a layout for each template
        /// and the camera of the expansion's cinematic.
        /// </summary>
        public RoomData NewBattleRoom(string sceneName, params RoomTemplateData.TEMPLATE[] templates)
        {
            RoomData roomData = Asset(ScriptableObject.CreateInstance<RoomData>());
            roomData.name = sceneName;
            roomScenes[sceneName] = loaded =>
            {
                GameObject root = new GameObject(sceneName);
                root.SetActive(false);
                SceneManager.MoveGameObjectToScene(root, loaded);
                Room room = root.AddComponent<Room>();
                room.roomData = roomData;
                room.uniqueObjectManager = root.AddComponent<UniqueObjectManager>();
                GameObject cinematic = new GameObject("CinematicCamera");
                cinematic.tag = "MainCamera";
                cinematic.transform.SetParent(root.transform);
                cinematic.SetActive(false);
                room.dlcHeretekCinematicCamera = cinematic.AddComponent<Camera>();
                foreach (RoomTemplateData.TEMPLATE template in templates)
                {
                    GameObject layout = new GameObject(template.ToString());
                    layout.transform.SetParent(root.transform);
                    layout.AddComponent<RoomTemplate>().data = new RoomTemplateData { template = template };
                }
                root.SetActive(true);
            };
            return roomData;
        }

        /// <summary>The player clicks the event in the room, then its dialog or actions play out.</summary>
        public void Trigger(INodeDungeonEvent nodeEvent)
        {
            InputEvents.OnEventTriggered.Dispatch(nodeEvent);
            Settle();
        }

        /// <summary>The player clicks a choice of the dialog shown, as its button in the event panel does.</summary>
        public void Choose(INodeDungeonEvent nodeEvent, int index)
        {
            InputEvents.OnDialogEventActionTriggered.Dispatch(nodeEvent.EventDialog.GetDialogInfo(nodeEvent).actions[index]);
            Settle();
        }

        /// <summary>Runs frames until the player has the hand again: nothing left to play and an input context listening.</summary>
        public bool Settle(int maxFrames = 600)
        {
            // The frame after the player's click is played first: what the click started may
            // still be waiting for it.
            EngineLoop.Step();
            return EngineLoop.RunUntil(() => BlackboxManager.timeline.IsEmpty() && !(InputManager.GetAllContexts().FirstOrDefault() is InputContextNone), maxFrames);
        }

        /// <summary>Runs frames until the player has the hand in exploration with nothing left to play.</summary>
        public bool RunUntilIdle(int maxFrames = 600)
        {
            return EngineLoop.RunUntil(() => EngineTest.CurrentTask() is TaskExploIdle && BlackboxManager.timeline.IsEmpty(), maxFrames);
        }

        //------------------------------------------------------------------------------------------
        // State read by the tests
        //------------------------------------------------------------------------------------------

        public NodePlayer Squad
        {
            get { return DungeonManager.GetMechanicus(); }
        }

        public RoomTile CurrentRoom
        {
            get { return DungeonManager.map.GetRoom(Squad.data.room); }
        }

        public INodeDungeonEvent FindEvent(DungeonEvent dungeonEvent)
        {
            return DungeonManager.map.GetAllEvents().First(e => e.GetDungeonEvent() == dungeonEvent);
        }

        /// <summary>The door of the current room that leads to another room.</summary>
        public INodeDungeonEventDoor DoorOut()
        {
            return CurrentRoom.GetNodeEventsDoor().First();
        }

        /// <summary>The door of the current room that leads to the room.</summary>
        public INodeDungeonEventDoor DoorTo(RoomTile room)
        {
            return CurrentRoom.GetNodeEventsDoor().First(door => door.GetRoom1() == room.GetPosition() || door.GetRoom2() == room.GetPosition());
        }

        /// <summary>The player takes door after door along the shortest way to the room.</summary>
        public void WalkTo(RoomTile target)
        {
            Dictionary<RoomTile, RoomTile> cameFrom = new Dictionary<RoomTile, RoomTile> { { target, null } };
            Queue<RoomTile> open = new Queue<RoomTile>(new[] { target });
            while (open.Count > 0)
            {
                RoomTile room = open.Dequeue();
                foreach (RoomTile neighbor in room.GetNeighbors().Where(n => !cameFrom.ContainsKey(n)))
                {
                    cameFrom[neighbor] = room;
                    open.Enqueue(neighbor);
                }
            }

            while (CurrentRoom != target)
            {
                Trigger(DoorTo(cameFrom[CurrentRoom]));
            }
        }

        /// <summary>Runs frames until the loading screen has taken the game to the state.</summary>
        public bool RunUntilLoaded(GameStateConfig.State state, int maxFrames = 600)
        {
            return EngineLoop.RunUntil(() => GameStateConfig.Current == state && SceneManager.GetActiveScene().name == state.GetActiveScene(), maxFrames);
        }

        /// <summary>Exceptions and errors logged.</summary>
        public List<string> Faults
        {
            get { return logged.ToList(); }
        }

        /// <summary>Fails with the text of every fault logged so far.</summary>
        public void AssertNoFaults()
        {
            List<string> faults = Faults;
            Xunit.Assert.True(faults.Count == 0, string.Join("\n\n", faults));
        }

        void OnLog(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Error)
            {
                logged.Add(condition + "\n" + stackTrace);
            }
        }
    }
}
