using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Mechanicus;
using Mechanicus;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Config;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using Mechanicus.UI.Window;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZenveVik.AssetLibrary;
using ZenveVik.Engine3D;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using GridNode = ZenveVik.PathFinding.GridNode;

namespace Game.Tests
{
    /// <summary>
    /// A small battle as the game's scenes hold it: the three sides, the libraries, the dungeon
    /// interface, the exploration scene's battle manager (camera rig, an 8 x 8 grid of 1-unit cells
    /// whose centres are at x.5 / z.5, the turn order), the squad spawned from its entities, and a
    /// battle room scene that is filled when the game loads it: a layout whose spawn area covers
    /// the cells (0..1, 0..1), its enemies and its objects. Units are described with UnitData and
    /// Techpriest, skills with SkillAsset and AttackSkill. The player's hand (clicks on cells and
    /// buttons) and the runners (Run, Settle, Until) play the frame loop; the animation clips are
    /// played by PlayStrike.
    /// </summary>
    public class BattleBuilder : System.IDisposable
    {
        public const int Width = 8;
        public const int Depth = 8;
        public const string RoomScene = "BattleRoom";
        public const string ExplorationScene = "Exploration";

        public readonly Faction MechanicusFaction;
        public readonly Faction NecronFaction;
        public readonly Faction XenariteFaction;
        public readonly Player Mechanicus;
        public readonly Player Necron;
        public readonly Player Xenarite;

        public readonly CameraContainer CameraRig;
        public readonly BattleManager Battle;
        public readonly GridManager Grids;
        public readonly TurnManager Turns;
        public readonly AstarPath Astar;

        public readonly RoomData RoomData;

        /// <summary>The objective of the room's layout: with no task of its own, every enemy is to fall.</summary>
        public readonly ObjectiveBattle Objective = new ObjectiveBattle();

        /// <summary>Set once the room scene is loaded.</summary>
        public Room Room;

        readonly List<System.Action<GameObject>> roomContent = new List<System.Action<GameObject>>();
        readonly List<EntityData> squadData = new List<EntityData>();
        readonly Dictionary<System.Guid, GameObject> uniqueObjects = new Dictionary<System.Guid, GameObject>();

        /// <summary>Prefabs live under an inactive root, as assets do: they never wake, their copies do.</summary>
        readonly GameObject prefabs;

        /// <summary>The errors and exceptions the engine logged since the battle was built.</summary>
        public readonly List<string> Errors = new List<string>();

        void OnLog(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Error)
                Errors.Add(condition + "\n" + stackTrace);
        }

        /// <summary>
        /// The terms the battle's texts format (the shipped language source names the languages only).
        /// </summary>
        const string Terms = "Key,Type,Desc,English\nHUD/RepairValue,Text,,+{0} HP\n";

        public BattleBuilder()
        {
            I2.Loc.LocalizationManager.LoadSource(Terms);
            Application.logMessageReceived += OnLog;
            // The battle takes place in the exploration scene, the room scene loaded beside it.
            GameStateConfig.Current = GameStateConfig.dungeon;
            SceneManager.LoadScene(ExplorationScene, LoadSceneMode.Additive);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(ExplorationScene));
            GameContextSystem.Load();
            SaveManager.New();

            MechanicusFaction = Asset<Faction>("Mechanicus");
            NecronFaction = Asset<Faction>("Necron");
            XenariteFaction = Asset<Faction>("Xenarite");
            MechanicusFaction.type = Faction.TYPE.MECHANICUS;
            NecronFaction.type = Faction.TYPE.NECRON;
            XenariteFaction.type = Faction.TYPE.XENARITE;
            MechanicusFaction.relations = Relations(MechanicusFaction, NecronFaction, XenariteFaction);
            NecronFaction.relations = Relations(NecronFaction, MechanicusFaction, XenariteFaction);
            XenariteFaction.relations = Relations(XenariteFaction, MechanicusFaction, NecronFaction);
            Mechanicus = Asset<Player>("PlayerMechanicus").Set("faction", MechanicusFaction);
            Mechanicus.isControllable = true;
            Necron = Asset<Player>("PlayerNecron").Set("faction", NecronFaction);
            Xenarite = Asset<Player>("PlayerXenarite").Set("faction", XenariteFaction);

            // The battle side of the exploration scene: the camera rig and the battle manager with
            // the path-finding grid and the turn order. The expedition itself is played by
            // StartExpedition, not by the exploration's manager.
            CameraRig = BuildCameraRig();
            GameObject battle = new GameObject("Battle");
            battle.SetActive(false);
            Astar = battle.AddComponent<AstarPath>();
            GridGraph graph = new GridGraph { width = Width, depth = Depth };
            Astar.data.graphs = new NavGraph[] { graph };
            graph.name = GridManager.GRID.Grid_1x1.ToString();
            graph.center = new Vector3(Width * 0.5f, 0f, Depth * 0.5f);
            graph.Scan();
            Grids = battle.AddComponent<GridManager>().Set("astarPath", Astar);
            Turns = battle.AddComponent<TurnManager>();
            Battle = battle.AddComponent<BattleManager>()
                .Set("engine", new BattleManager.Engine3D { containerCamera = CameraRig })
                .Set("gridManager", Grids)
                .Set("turnManager", Turns);
            battle.SetActive(true);

            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            Library<VFXLibrary>();
            Library<StoryLibrary>();
            Library<UIDungeonLibrary>();
            Library<UILibrary>();
            Library<ShapeLibrary>();
            Library<MechanicusLibrary>(library =>
            {
                library.Set("techpriestInfos", new List<TechpriestInfo> { Asset<TechpriestInfo>("Look") });
                // The model every techpriest, of the squad or an enemy, is built from.
                library.customizationTechpriest = Asset<CustomizationTechpriest>("CustomizationTechpriest");
                library.customizationTechpriest.prefabModel = Make<CustomizationTechpriestModel>(prefabs.transform);
            });
            BuildUi();

            RoomData = Asset<RoomData>(RoomScene);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        /// <summary>Leaves the scene hooks and the shared state of the game as they were.</summary>
        public void Dispose()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            Application.logMessageReceived -= OnLog;
            assets.Clear();
            I2.Loc.LocalizationManager.LoadSource(System.IO.File.ReadAllText(System.IO.Path.Combine(Application.streamingAssetsPath, "I2Languages.csv")));
        }


        //------------------------------------------------------------------------------------------
        // Assets
        //------------------------------------------------------------------------------------------

        /// <summary>The assets made for the battle, listed in the save database as the Config scene's lists the game's.</summary>
        internal static readonly List<Object> assets = new List<Object>();

        public static T Asset<T>(string name) where T : ScriptableObject
        {
            T asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            assets.Add(asset);
            return asset;
        }

        static Faction.FactionRelation[] Relations(Faction self, params Faction[] hostiles)
        {
            List<Faction.FactionRelation> relations = new List<Faction.FactionRelation> { new Faction.FactionRelation { otherFaction = self, relation = Faction.RELATION_TYPE.SAME } };
            foreach (Faction hostile in hostiles)
                relations.Add(new Faction.FactionRelation { otherFaction = hostile, relation = Faction.RELATION_TYPE.HOSTILE });
            return relations.ToArray();
        }

        /// <summary>
        /// The data asset of a unit kind: its life, initiative, movement and damage, and its skills.
        /// </summary>
        public static T UnitData<T>(string name, int health, int initiative, int movement, int damage = 2, params Skill[] skills) where T : EntityControllableDataBase
        {
            T data = Asset<T>(name);
            data.unitName = name;
            data.life = new EntityLife().Set("health", health);
            data.initiative = initiative;
            data.movementRangeMax = movement;
            data.movementSpeed = 4;
            data.damage = damage;
            data.Set("skills", new List<Skill>(skills));
            data.Set("skillMove", MoveSkill());
            return data;
        }

        /// <summary>A skill asset made of its behaviours, with its icon and its name.</summary>
        public static Skill SkillAsset(string name, params ISkillBehaviour[] behaviours)
        {
            Skill skill = Asset<Skill>(name);
            List<ISkillBehaviour> all = new List<ISkillBehaviour>(behaviours) { new SkillBehaviourIcons(), new SkillBehaviourDescription { skillName = "Skill/" + name } };
            skill.Set("behaviours", all);
            return skill;
        }

        /// <summary>
        /// An attack on one target: its range on the grid, its damage (physical, min to max), the
        /// tasks that aim and strike, and other behaviours (cost, limits...).
        /// </summary>
        public static Skill AttackSkill(string name, float range, int damage, System.Type prepare, System.Type execute, params ISkillBehaviour[] behaviours)
        {
            return AttackSkill(name, new AreaRangeCircle().SetRange(new ValueRangeFloat(0f, range)), damage, prepare, execute, behaviours);
        }

        /// <summary>An attack whose shape on the grid is the area (a circle, a cone).</summary>
        public static Skill AttackSkill(string name, AreaRange area, int damage, System.Type prepare, System.Type execute, params ISkillBehaviour[] behaviours)
        {
            SkillBehaviourTarget target = new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo>
            {
                TargetInfo(area,
                    new List<SkillBehaviourTargetInfoValue> { TargetValue(damage, damage, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL) },
                    Faction.RELATION_TYPE.HOSTILE)
            });
            List<ISkillBehaviour> all = new List<ISkillBehaviour>
            {
                Types(SkillBehaviourType.TYPE.ACTION, SkillBehaviourType.TYPE.ATTACK_RANGE),
                target,
                Tasks((ITaskNodeSkillable) System.Activator.CreateInstance(prepare, true), (ITaskNodeSkillable) System.Activator.CreateInstance(execute, true))
            };
            all.AddRange(behaviours);
            return SkillAsset(name, all.ToArray());
        }

        /// <summary>The walk every unit has: prepared on the grid, executed along the path.</summary>
        public static Skill MoveSkill()
        {
            return SkillAsset("Move",
                new SkillBehaviourType(),
                Tags(SkillBehaviourTag.TAG.MOVE),
                Tasks(new TaskINodeSkillableSkillMovePrepare(), new TaskINodeSkillableSkillMoveExecute()));
        }

        // Skill behaviours and attributes with their serialized fields set, as their assets hold them.

        public static SkillBehaviourType Types(params SkillBehaviourType.TYPE[] types)
        {
            return new SkillBehaviourType().Set("types", new List<SkillBehaviourType.TYPE>(types));
        }

        public static SkillBehaviourTag Tags(params SkillBehaviourTag.TAG[] tags)
        {
            return new SkillBehaviourTag().Set("tags", new List<SkillBehaviourTag.TAG>(tags));
        }

        public static SkillBehaviourTask Tasks(ITaskNodeSkillable prepare, ITaskNodeSkillable execute)
        {
            return new SkillBehaviourTask().Set("taskPrepare", prepare).Set("taskExecute", execute);
        }

        public static SkillBehaviourTargetInfo TargetInfo(AreaRange area, List<SkillBehaviourTargetInfoValue> values, params Faction.RELATION_TYPE[] relations)
        {
            return new SkillBehaviourTargetInfo().Set("areaRange", area).Set("values", values ?? new List<SkillBehaviourTargetInfoValue>())
                .Set("relations", new List<Faction.RELATION_TYPE>(relations));
        }

        public static SkillBehaviourTargetInfoValue TargetValue(int min, int max, DamageConstant.DAMAGE_TYPE type)
        {
            return new SkillBehaviourTargetInfoValue().Set("value", new ValueRangeInt(min, max)).Set("damageType", type);
        }

        public static AttributeModifierContainer Modifiers(params Attribute[] attributes)
        {
            AttributeModifierContainer container = new AttributeModifierContainer();
            foreach (Attribute attribute in attributes)
                container.Add(attribute);
            return container;
        }

        /// <summary>A techpriest of the ark, as the squad's leader.</summary>
        public static TechpriestDataBase Techpriest(string name, int health = 12, int initiative = 4, int movement = 3, params Skill[] skills)
        {
            TechpriestDataBase data = UnitData<TechpriestDataBase>(name, health, initiative, movement, 2, skills);
            data.firstname = name;
            data.level = 1;
            return data;
        }

        //------------------------------------------------------------------------------------------
        // Scenes
        //------------------------------------------------------------------------------------------

        static CameraContainer BuildCameraRig()
        {
            GameObject rig = new GameObject("CameraRig");
            rig.SetActive(false);
            rig.transform.position = new Vector3(Width * 0.5f, 0f, Depth * 0.5f);
            GameObject pivot = new GameObject("Pivot");
            pivot.transform.SetParent(rig.transform, false);
            pivot.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            GameObject cameraObject = new GameObject("MainCamera");
            cameraObject.tag = "MainCamera";
            cameraObject.transform.SetParent(pivot.transform, false);
            cameraObject.transform.localPosition = new Vector3(0f, 0f, -20f);
            CameraContainer container = rig.AddComponent<CameraContainer>()
                .Set("pivot", pivot.transform)
                .Set("zoomMin", -40f)
                .Set("zoomMax", -5f);
            container.mainCamera = cameraObject.AddComponent<Camera>();
            rig.SetActive(true);
            return container;
        }

        /// <summary>The world centre of the cell (x, z).</summary>
        public static Vector3 Cell(int x, int z)
        {
            return new Vector3(x + 0.5f, 0f, z + 0.5f);
        }

        public GridNode GridNode(int x, int z)
        {
            return Grids.GetGrid(GridManager.GRID.Grid_1x1).GetNode(Cell(x, z));
        }

        /// <summary>
        /// Puts an enemy unit of the entity in the room's layout, on the cell.
        /// </summary>
        public T AddEnemy<TNode, TEntity, TDataMb, T>(TEntity entity, T data, int x, int z)
            where TNode : Component where TEntity : class, IEntity where TDataMb : EntityDataMb<TNode, TEntity> where T : EntityControllableDataBase
        {
            roomContent.Add(layout =>
            {
                GameObject go = new GameObject(data.name);
                go.SetActive(false);
                go.transform.SetParent(layout.transform, false);
                go.transform.position = Cell(x, z);
                entity.RefData = data;
                go.AddComponent<Node>();
                go.AddComponent<UniqueId>();
                AddModel(go);
                uniqueObjects[System.Guid.NewGuid()] = go;
                SetSide(go.AddComponent<TNode>(), Necron);
                go.AddComponent<TDataMb>().entity = entity;
                // The enemy's mind: a tree that ends its turn.
                BehaviorTree tree = go.AddComponent<BehaviorTree>();
                tree.Set("startWhenEnabled", false);
                tree.RootTask = new ActionINodeControllableEndTurn();
                go.SetActive(true);
            });
            return data;
        }

        /// <summary>A necron warrior of the room, on the cell.</summary>
        public NecronDataBase AddWarrior(NecronDataBase data, int x, int z)
        {
            return AddEnemy<NodeNecronWarrior, NecronWarrior, NecronWarriorDataMb, NecronDataBase>(new NecronWarrior(), data, x, z);
        }

        /// <summary>
        /// An enemy unit brought into the battle as the game spawns one (a reinforcement): from
        /// the prefab its data carries, by TaskEntitySpawnFactory on the cell.
        /// </summary>
        public void SpawnEnemy<TNode>(IEntity entity, EntityControllableDataBase data, int x, int z) where TNode : Component
        {
            GameObject prefab = new GameObject(data.name);
            prefab.transform.SetParent(prefabs.transform, false);
            prefab.AddComponent<Node>();
            prefab.AddComponent<UniqueId>();
            AddModel(prefab);
            SetSide(prefab.AddComponent<TNode>(), Necron);
            prefab.AddComponent<BehaviorTree>().Set("startWhenEnabled", false);
            data.prefabEntity = prefab;
            entity.RefData = data;
            Run(new TaskEntitySpawnFactory(entity, Cell(x, z)));
        }

        /// <summary>A necron archive of the room holding cognition points, on the cell.</summary>
        public NodeTacticalPointNecronArchive AddArchive(int points, int x, int z)
        {
            GameObject go = new GameObject("Archive");
            go.SetActive(false);
            go.AddComponent<Node>();
            go.AddComponent<UniqueId>();
            AddModel(go);
            NodeTacticalPointNecronArchive archive = go.AddComponent<NodeTacticalPointNecronArchive>();
            archive.data.tacticalPoint = points;
            NecronTacticalPointCollectableArchive entity = new NecronTacticalPointCollectableArchive();
            ((IEntity) entity).RefData = Asset<NecronTacticalPointCollectableArchiveDataBase>("Archive");
            go.AddComponent<NecronTacticalPointCollectableArchiveDataMb>().entity = entity;
            roomContent.Add(layout =>
            {
                go.transform.SetParent(layout.transform, false);
                go.transform.position = Cell(x, z);
                go.SetActive(true);
            });
            return archive;
        }

        /// <summary>
        /// An object of the room's layout (a trap, a platform), inactive until the room wakes, set
        /// at its place when the room scene loads.
        /// </summary>
        public void AddToRoom(GameObject go, Vector3 position)
        {
            go.SetActive(false);
            roomContent.Add(layout =>
            {
                go.transform.SetParent(layout.transform, true);
                go.transform.position = position;
                go.SetActive(true);
            });
        }

        /// <summary>The unit in play made from the data asset.</summary>
        public static INodeControllable Unit(EntityControllableDataBase data)
        {
            foreach (INodeControllable unit in Search.INodeControllables.GetAll())
                if (unit.GetEntity() != null && unit.GetEntity().RefData == data)
                    return unit;
            return null;
        }

        /// <summary>
        /// A unit of the squad, as the ark hands it to the expedition: its data asset carries the
        /// prefab of its node.
        /// </summary>
        public T AddSquad<TNode, T>(T data) where TNode : Component where T : EntityControllableDataBase
        {
            GameObject prefab = new GameObject(data.name);
            prefab.transform.SetParent(prefabs.transform, false);
            prefab.AddComponent<Node>();
            prefab.AddComponent<UniqueId>();
            AddModel(prefab);
            SetSide(prefab.AddComponent<TNode>(), Mechanicus);
            data.prefabEntity = prefab;
            squadData.Add(EntityData.Create(data));
            return data;
        }

        /// <summary>
        /// What the exploration does before a battle: the players of the sides and the squad
        /// spawned off the map, inactive.
        /// </summary>
        public void StartExpedition()
        {
            // The mission and its map, the battle room as the start room.
            DungeonManager.mission = Asset<Mission>("Mission");
            DungeonManager.map = new Map(new GameObject("Map").transform, new Bounds());
            RoomShape shape = Asset<RoomShape>("Shape");
            shape.cells = new List<Vector2> { Vector2.zero };
            RoomTile start = DungeonManager.map.SetupRoom(Vector2.zero, shape);
            DungeonManager.map.GenerateRoom(start, RoomData, RoomTemplateData.TEMPLATE.TEMPLATE_1, Room.TYPE.SMALL);
            DungeonManager.map.SetStartRoom(start);

            EngineTest.SaveDataBase(assets);

            Run(new TaskPlayerInit(Mechanicus));
            Run(new TaskPlayerInit(Necron));
            Run(new TaskPlayerInit(Xenarite));
            DungeonManager.SetDeploymentEntitiesData(squadData);
            Run(new TaskExploSpawnMechanicusEntities());
        }

        /// <summary>
        /// The expedition, then the squad enters the battle room: the room scene loads, the battle
        /// is set up and the deployment waits for the player.
        /// </summary>
        public void Launch(int cognition = 0)
        {
            StartExpedition();
            DungeonManager.GetMechanicus().data.tacticalPoint = cognition;
            BlackboxManager.StartCleanTask(new TaskExploLaunchBattle(DungeonManager.mission, RoomData, RoomTemplateData.TEMPLATE.TEMPLATE_1));
            Settle();
        }

        /// <summary>Picks the unit in the deployment panel, then clicks the cell.</summary>
        public void Deploy(EntityControllableDataBase data, int x, int z)
        {
            Click(UIManager.GetUI<UIBattleDeploy>().Wired<Dictionary<INodePlayable, UIBattleDeployNodeButton>>("buttons")[(INodePlayable) Unit(data)]);
            Settle();
            ClickCell(x, z);
            Settle();
        }

        /// <summary>Presses the start button of the deployment panel: the first turn is played.</summary>
        public void StartBattle()
        {
            Click((Component) typeof(UIBattleDeploy).GetField("btnStart", Flags).GetValue(UIManager.GetUI<UIBattleDeploy>()));
            Settle();
        }

        /// <summary>Presses the end-turn button of the control bar.</summary>
        public void EndTurn()
        {
            Click(UIManager.GetUI<UIBtnEndTurn>());
            Settle();
        }

        /// <summary>Presses the delay button of the control bar.</summary>
        public void DelayTurn()
        {
            Click(UIManager.GetUI<UIBtnDelay>());
            Settle();
        }

        /// <summary>The unit whose turn is played, null for another entry.</summary>
        public INodeControllable Current
        {
            get { return (Turns.GetCurrentTurnEntity() as TurnEntityControllable)?.NodeControllable; }
        }

        //------------------------------------------------------------------------------------------
        // The player's hand
        //------------------------------------------------------------------------------------------

        /// <summary>Moves the mouse over the cell (a frame plays).</summary>
        public void HoverCell(int x, int z)
        {
            Vector3 screen = CameraRig.mainCamera.WorldToScreenPoint(Cell(x, z));
            Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
            EngineLoop.Step();
        }

        /// <summary>Moves the mouse over the cell and clicks it with the left button.</summary>
        public void ClickCell(int x, int z)
        {
            HoverCell(x, z);
            Input.Press(KeyCode.Mouse0);
            EngineLoop.Step();
            Input.Release(KeyCode.Mouse0);
            EngineLoop.Step();
        }

        /// <summary>The skill bar's button of the unit's skill made from the asset, clicked.</summary>
        public void ClickSkill(INodeControllable unit, Skill skill)
        {
            ISkill instance = unit.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == skill);
            Click((Component) UIManager.GetUI<UISkills>().GetComponentsInChildren<IBtnEquipment>(true).First(button => button.GetSkill() == instance));
            Settle();
        }

        /// <summary>
        /// What the model's animation clips do while a unit strikes: the hit events reach its node.
        /// </summary>
        public static void PlayStrike(INodeControllable unit)
        {
            unit.Get().TriggerEvent(NodeConfig.EVENT.Attack_Hit);
            unit.Get().TriggerEvent(NodeConfig.EVENT.Attack_Hit_End);
            Settle();
        }

        /// <summary>
        /// The unit takes the damage to its health, as from a wound it carries (the hit of its own
        /// acid or burn).
        /// </summary>
        public static void Hurt(INodeControllable unit, int damage)
        {
            INodeDestroyable target = (INodeDestroyable) unit;
            TargetDestroyableInfo info = new TargetDestroyableInfo(unit, target);
            info.OverrideDamages(new List<IHitInfoDamage> { new HitInfoDamage(damage, damage, DamageConstant.DAMAGE_TYPE.HEALTH) });
            Run(new TaskINodeSkillableHitFactory(target, target, new HitInfoFlatDamage(info), null, NodeConfig.EVENT.None, null, NodeConfig.EVENT.None));
        }

        /// <summary>A click of the pointer on a button of the interface.</summary>
        public static void Click(Component button)
        {
            foreach (UnityEngine.EventSystems.IPointerClickHandler handler in button.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>())
                handler.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        }

        //------------------------------------------------------------------------------------------
        // Frame loop
        //------------------------------------------------------------------------------------------

        /// <summary>
        /// Starts the task in a blackbox routine, as the game does, and plays frames until it and
        /// the steps it queued are over (at most maxFrames).
        /// </summary>
        public static bool Run(ITask task, int maxFrames = 600)
        {
            bool done = false;
            BlackboxManager.StartBlackboxRoutine(Wrap(task, () => done = true));
            return EngineLoop.RunUntil(() => done && BlackboxManager.timeline.IsEmpty(), maxFrames);
        }

        static System.Collections.IEnumerator Wrap(ITask task, System.Action onEnd)
        {
            yield return BlackboxManager.Execute(task, null);
            onEnd();
        }

        /// <summary>
        /// Plays frames until the game is idle: nothing left on the timeline for a few frames in a
        /// row (routines waiting on it have gone on and are waiting for the player).
        /// </summary>
        public static void Settle(int maxFrames = 600)
        {
            int idle = 0;
            int i = 0;
            for (; i < maxFrames && idle < 10; i++)
            {
                EngineLoop.Step();
                idle = BlackboxManager.timeline.IsEmpty() ? idle + 1 : 0;
            }

        }

        /// <summary>Plays frames until the condition holds; false when it never did.</summary>
        public static bool Until(System.Func<bool> condition, int maxFrames = 600)
        {
            return EngineLoop.RunUntil(condition, maxFrames);
        }

        //------------------------------------------------------------------------------------------
        // Interface
        //------------------------------------------------------------------------------------------

        /// <summary>The panels of the dungeon interface the battle drives, in the UIManager.</summary>
        static readonly System.Type[] UiElements =
        {
            typeof(UIBattleDeploy), typeof(UIControl), typeof(UISkills), typeof(UISkillInfoContainer), typeof(UITurnEntities),
            typeof(UITurnMechanicus), typeof(UIBtnMenu), typeof(UIBtnCharacter),
            typeof(UIBtnNoosphere), typeof(UIBtnReinforcement), typeof(UICognitionPoints), typeof(UIObjectives),
            typeof(UIObjectiveStart), typeof(UIErrorMessage), typeof(UIErrorMessageMiddle), typeof(UIMouseInfo),
            typeof(UIContainerCommon), typeof(UICanticles), typeof(UICanticleActive), typeof(UICanticleBattle),
            typeof(UIAwakeLevel), typeof(UINecronAwakening), typeof(UIBgMachineSpirit), typeof(UISelection),
            typeof(UIPostFX), typeof(UIPostFXBattle), typeof(UIPostFXHurtNecron), typeof(UIPostFXNecrons),
            typeof(UIExploControl), typeof(UIExploCanticle), typeof(UIExploInitiative), typeof(UIExploTeamIndicator), typeof(UIResourceBlackstone)
        };

        static readonly System.Type[] Windows =
        {
            typeof(UIWindowMenuPauseDungeon), typeof(UIWindowSaveGame), typeof(UIWindowLoadGame), typeof(UIWindowSettings),
            typeof(UIWindowSettingsConsole), typeof(UIWindowDifficultySettings)
        };

        /// <summary>
        /// The dungeon interface scene: the loading screen, and the UIManager with its panels, its
        /// windows and the controller hint bar, every serialized reference set to an object of its
        /// type, as in the scene file.
        /// </summary>
        void BuildUi()
        {
            new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            Make<UILoading>(null).gameObject.SetActive(true);

            UIManager manager = Make<UIManager>(null);
            manager.gameObject.AddComponent<Canvas>();
            foreach (System.Type element in UiElements)
                Make(element, manager.transform);
            // The turn buttons and the prayer button sit in the control bar.
            Transform control = manager.GetComponentInChildren<UIControl>(true).transform;
            Make(typeof(UIBtnEndTurn), control).gameObject.AddComponent<UIStateButton>();
            Make(typeof(UIBtnDelay), control).gameObject.AddComponent<UIStateButton>();
            Make(typeof(UICanticleOpen), control);
            // The panel of a skill's details.
            GameObject skillInfo = (GameObject) typeof(UISkillInfoContainer).GetField("prefabSkillInfo", Flags).GetValue(manager.GetComponentInChildren<UISkillInfoContainer>(true));
            Wire(skillInfo.AddComponent<UISkillInfoBase>(), skillInfo.transform, 0);
            // The slots of the skill bar.
            Transform bar = manager.GetComponentInChildren<UISkills>(true).transform;
            for (int i = 0; i < 6; i++)
            {
                Component slot = Make(typeof(UIBtnEquipmentWeapon), bar);
                slot.gameObject.AddComponent<UIStateButton>();
                Wire(slot.GetComponent<UISkillButton>(), slot.transform, 0);
            }
            object windowManager = typeof(UIManager).GetField("refWindowManager", Flags).GetValue(manager);
            Transform windows = ((Component) typeof(UIWindowManager).GetField("windowContainer", Flags).GetValue(windowManager)).transform;
            foreach (System.Type window in Windows)
                Make(window, windows);
            manager.gameObject.SetActive(true);

            // The HUD drawn over the board, with its containers.
            GameObject hud = new GameObject("HUD");
            hud.SetActive(false);
            Transform world = Make(typeof(HUDWorld), hud.transform).transform;
            foreach (HUDWorld.HUD_INDEX index in System.Enum.GetValues(typeof(HUDWorld.HUD_INDEX)))
                Make(typeof(HUDObject), world).name = index.ToString();
            hud.AddComponent<HUDManager>();
            hud.SetActive(true);
        }

        /// <summary>
        /// A library of the game as its scene holds it: every asset it refers to is there (a
        /// prefab or an empty asset of its type), and it is the one AssetLibrary gives.
        /// </summary>
        public T Library<T>(System.Action<T> setup = null) where T : AssetLibrary
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T library = go.AddComponent<T>();
            setup?.Invoke(library);
            allPrefabs = true;
            Wire(library, go.transform, 0);
            allPrefabs = false;
            go.SetActive(true);
            AssetLibrary.Register(library);
            return library;
        }

        bool allPrefabs;

        const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;

        T Make<T>(Transform parent) where T : Component
        {
            return (T) Make(typeof(T), parent);
        }

        /// <summary>
        /// A scene object with the component, inactive under its parent (the parent wakes it),
        /// with its null serialized references wired.
        /// </summary>
        Component Make(System.Type type, Transform parent)
        {
            GameObject go = new GameObject(type.Name);
            go.AddComponent<RectTransform>();
            if (parent != null)
                go.transform.SetParent(parent, false);
            else
                go.SetActive(false);
            Component component = go.AddComponent(type);
            Wire(component, go.transform, 0);
            return component;
        }

        /// <summary>
        /// Sets the null serialized references of the object (and of the plain serialized objects
        /// it holds) to new objects of their type: children for scene references, objects under the
        /// prefab root for prefabs.
        /// </summary>
        void Wire(object target, Transform owner, int depth)
        {
            for (System.Type t = target.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            {
                foreach (System.Reflection.FieldInfo field in t.GetFields(Flags))
                {
                    if (field.IsInitOnly || field.IsNotSerialized || field.IsStatic)
                        continue;
                    if (!field.IsPublic && !System.Attribute.IsDefined(field, typeof(SerializeField)))
                        continue;
                    object current = field.GetValue(target);
                    if (current != null && !(current is Object) && field.FieldType.IsClass && field.FieldType.Assembly != typeof(GameObject).Assembly
                        && !(current is System.Collections.IEnumerable) && depth < 3)
                        Wire(current, owner, depth + 1);
                    if (current is Object o ? o != null : current != null)
                        continue;
                    object value = MakeReference(field, owner, depth);
                    if (value != null)
                        field.SetValue(target, value);
                }
            }
        }

        object MakeReference(System.Reflection.FieldInfo field, Transform owner, int depth)
        {
            System.Type type = field.FieldType;
            bool prefab = allPrefabs || field.Name.ToLowerInvariant().Contains("prefab") || field.Name.Length > 2 && field.Name.StartsWith("pr") && char.IsUpper(field.Name[2]);
            Transform parent = prefab ? prefabs.transform : owner;
            if (type == typeof(GameObject))
            {
                GameObject go = new GameObject(field.Name);
                go.AddComponent<RectTransform>();
                go.transform.SetParent(parent, false);
                return go;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && !type.IsGenericTypeDefinition)
            {
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                asset.name = field.Name;
                return asset;
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsGenericTypeDefinition || depth >= 3)
                return null;
            GameObject child = new GameObject(field.Name);
            child.AddComponent<RectTransform>();
            child.transform.SetParent(parent, false);
            if (type == typeof(Transform))
                return child.transform;
            Component made = child.AddComponent(type);
            Wire(made, child.transform, depth + 1);
            return made;
        }

        /// <summary>The 3D display of a unit: its renderer and the body under it.</summary>
        static void AddModel(GameObject unit)
        {
            unit.AddComponent<NodeRenderer3D>();
            // The body stands in the way of shots as the lowest obstacles do.
            GameObject body = new GameObject("Body");
            body.transform.SetParent(unit.transform, false);
            body.layer = LayerMask.NameToLayer(EngineConfig.ENVIRONMENT.Obstacle1.ToString());
            BoxCollider box = body.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(0.8f, 2f, 0.8f);
            body.AddComponent<NodeRenderer3DCollider>();
        }

        /// <summary>The side a unit fights for, as its prefab sets it.</summary>
        static void SetSide(Component node, Player player)
        {
            object data = node.GetType().GetField("data").GetValue(node);
            data.GetType().GetField("player").SetValue(data, player);
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name != RoomData.GetSceneName())
                return;

            GameObject roomObject = new GameObject("Room");
            roomObject.SetActive(false);
            SceneManager.MoveGameObjectToScene(roomObject, scene);
            Room = roomObject.AddComponent<Room>();
            Room.roomData = RoomData;
            Room.uniqueObjectManager = roomObject.AddComponent<UniqueObjectManager>().Set("uniqueObjectsData", uniqueObjects);

            GameObject layout = new GameObject("Template1");
            layout.transform.SetParent(roomObject.transform, false);
            layout.AddComponent<RoomTemplate>().data = new RoomTemplateData { template = RoomTemplateData.TEMPLATE.TEMPLATE_1, objectives = new List<ObjectiveBattle> { Objective } };

            // The deployment area: one scaled cube over the spawn cells.
            GameObject area = new GameObject("AreaSpawn");
            area.SetActive(false);
            area.transform.SetParent(layout.transform, false);
            GameObject bounds = new GameObject("Bounds");
            bounds.transform.SetParent(area.transform, false);
            GameObject cube = new GameObject("Cube");
            cube.transform.SetParent(bounds.transform, false);
            cube.transform.position = new Vector3(1f, 0f, 1f);
            cube.transform.localScale = new Vector3(2f, 1f, 2f);
            area.AddComponent<Node>();
            area.AddComponent<AreaSpawn>();
            area.AddComponent<AreaSpawnDataMb>().Set("boundsContainer", bounds);
            area.SetActive(true);

            foreach (System.Action<GameObject> content in roomContent)
                content(layout);

            roomObject.SetActive(true);
        }
    }
}
