using System.Collections.Generic;
using System.Reflection;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.UI;
using Mechanicus.UI;
using Mechanicus.UI.Window;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Pathfinding;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenveVik.Engine3D;

namespace Game.Tests
{
    /// <summary>
    /// The scene objects the dungeon's input, HUD, dialog and cutscene tests need, made as a scene
    /// file would hold them (fields set before the objects wake up), and a watch on the engine log.
    /// </summary>
    public static class DungeonUiScene
    {
        /// <summary>
        /// The camera rig of a dungeon scene: the rig, its pivot turned to look straight down, and
        /// the main camera 10 units up the pivot's back.
        /// </summary>
        public static CameraContainer CameraRig(Vector3 position)
        {
            GameObject rig = new GameObject("CameraRig");
            rig.SetActive(false);
            rig.transform.position = position;
            GameObject pivot = new GameObject("Pivot");
            pivot.transform.SetParent(rig.transform, false);
            pivot.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            GameObject cameraObject = new GameObject("MainCamera");
            cameraObject.tag = "MainCamera";
            cameraObject.transform.SetParent(pivot.transform, false);
            cameraObject.transform.localPosition = new Vector3(0f, 0f, -10f);
            Camera camera = cameraObject.AddComponent<Camera>();

            CameraContainer container = rig.AddComponent<CameraContainer>()
                .Set("pivot", pivot.transform)
                .Set("zoomMin", -30f)
                .Set("zoomMax", -5f);
            container.mainCamera = camera;
            rig.SetActive(true);
            return container;
        }

        /// <summary>
        /// A battle scene: its manager publishing the camera rig and a grid of width x depth cells
        /// of 1 unit centred on the origin.
        /// </summary>
        public static BattleManager Battle(CameraContainer camera, int width, int depth)
        {
            GameObject root = new GameObject("Battle");
            root.SetActive(false);
            AstarPath astar = root.AddComponent<AstarPath>();
            GridGraph graph = new GridGraph { width = width, depth = depth };
            astar.data.graphs = new NavGraph[] { graph };
            graph.name = GridManager.GRID.Grid_1x1.ToString();
            graph.Scan();
            GridManager grids = root.AddComponent<GridManager>().Set("astarPath", astar);
            TurnManager turns = root.AddComponent<TurnManager>();
            BattleManager battle = root.AddComponent<BattleManager>()
                .Set("engine", new BattleManager.Engine3D { containerCamera = camera })
                .Set("gridManager", grids)
                .Set("turnManager", turns);
            root.SetActive(true);
            return battle;
        }

        /// <summary>
        /// An interface panel of the size given, centred on the screen point, on a canvas that the
        /// event system ray-casts, in the UI layer.
        /// </summary>
        public static GameObject UiPanel(Vector3 screenPoint, Vector2 size)
        {
            if (EventSystem.current == null)
                new GameObject("EventSystem").AddComponent<EventSystem>();
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<GraphicRaycaster>();
            GameObject panel = new GameObject("Panel");
            panel.layer = LayerMask.NameToLayer("UI");
            RectTransform rect = panel.AddComponent<RectTransform>();
            rect.SetParent(canvas.transform, false);
            rect.position = screenPoint;
            rect.sizeDelta = size;
            panel.AddComponent<Image>();
            return panel;
        }

        /// <summary>
        /// The dungeon's interface root, not awake yet: the elements are added under it with
        /// Element, then UiManager wakes it.
        /// </summary>
        public static GameObject UiRoot()
        {
            GameObject root = new GameObject("UI");
            root.SetActive(false);
            root.AddComponent<RectTransform>();
            root.AddComponent<Canvas>();
            return root;
        }

        /// <summary>
        /// An interface element under the root, its references linked to objects of their own.
        /// </summary>
        public static T Element<T>(GameObject root, System.Action<T> fill = null) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(root.transform, false);
            T element = go.AddComponent<T>();
            fill?.Invoke(element);
            return Link(element);
        }

        /// <summary>
        /// A prefab as an asset holds it: parked under an inactive object, so it never runs, and
        /// its copies come out active.
        /// </summary>
        public static T Prefab<T>(System.Action<T> fill = null) where T : Component
        {
            GameObject shelf = new GameObject("Prefabs");
            shelf.SetActive(false);
            GameObject go = new GameObject(typeof(T).Name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(shelf.transform, false);
            T prefab = go.AddComponent<T>();
            fill?.Invoke(prefab);
            return Link(prefab);
        }

        /// <summary>
        /// Wakes the dungeon's interface as its scene does: the UIManager with its controller
        /// hint bar and the windows of the pause menu, then every element under the root.
        /// </summary>
        public static UIManager UiManager(GameObject root)
        {
            GameObject helperObject = new GameObject("ControllerHelper");
            helperObject.transform.SetParent(root.transform, false);
            ControllerHelper helper = helperObject.AddComponent<ControllerHelper>()
                .Set("skin1", new ControllerHelperSkin())
                .Set("skin2", new ControllerHelperSkin());
            Link(helper);

            GameObject windows = new GameObject("Windows");
            windows.transform.SetParent(root.transform, false);
            UIWindowContainer container = windows.AddComponent<UIWindowContainer>();
            Window<UIWindowMenuPauseDungeon>(windows, w => w
                .Set("btnSkipTutorial", Child<UIButtonGreen>(w.gameObject, "BtnSkipTutorial"))
                .Set("btnBackShip", Child<UIButtonGreen>(w.gameObject, "BtnBackShip"))
                .Set("btnSkipBattle", Child<UIButtonGreen>(w.gameObject, "BtnSkipBattle")));
            Window<UIWindowSaveGame>(windows);
            Window<UIWindowSaveInProgress>(windows);
            Window<UIWindowLoadGame>(windows);
            Window<UIWindowSettings>(windows);
            Window<UIWindowSettingsConsole>(windows);
            Window<UIWindowDifficultySettings>(windows);
            Window<UIWindowWarning>(windows);
            Window<UIWindowInfo>(windows);

            UIWindowManager windowManager = new UIWindowManager()
                .Set("windowContainer", container)
                .Set("backgroundUiBlocker", Child<RectTransform>(root, "BackgroundBlocker").gameObject)
                .Set("foregroundUiBlocker", Child<RectTransform>(root, "ForegroundBlocker").gameObject);
            UIManager manager = root.AddComponent<UIManager>()
                .Set("refWindowManager", windowManager)
                .Set("refControllerHelper", helper);
            root.SetActive(true);
            return manager;
        }

        static T Window<T>(GameObject container, System.Action<T> fill = null) where T : UIWindow
        {
            T window = Child<T>(container, typeof(T).Name);
            fill?.Invoke(window);
            return Link(window);
        }

        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>
        /// Links every serialized object reference still empty (a GameObject or a component, in
        /// the component or in the plain serialized classes it holds) to a child object of its
        /// own, as the scene file links each field to an object of the scene. References set
        /// before are kept.
        /// </summary>
        public static T Link<T>(T component) where T : Component
        {
            LinkFields(component, component.gameObject, 0);
            return component;
        }

        static void LinkFields(object target, GameObject owner, int depth)
        {
            if (depth > 4)
                return;
            for (System.Type t = target.GetType(); t != null && t != typeof(object) && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsStatic || !field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
                        continue;
                    object value = field.GetValue(target);
                    System.Type type = field.FieldType;
                    if (type == typeof(GameObject) && value == null)
                        field.SetValue(target, Child<RectTransform>(owner, field.Name).gameObject);
                    else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && (value == null || (Object) value == null))
                    {
                        Component added = Child<RectTransform>(owner, field.Name).gameObject.AddComponent(type);
                        field.SetValue(target, added);
                        LinkFields(added, added.gameObject, depth + 1);
                    }
                    else if (value != null && !(value is Object) && !type.IsValueType && type != typeof(string)
                        && !typeof(System.Collections.IEnumerable).IsAssignableFrom(type) && !typeof(System.Delegate).IsAssignableFrom(type)
                        && type.Assembly == typeof(UIManager).Assembly)
                        LinkFields(value, owner, depth + 1);
                }
        }

        /// <summary>
        /// A unit on the board: its node component on an object whose collider the pointer meets.
        /// </summary>
        public static NodeTechpriest Unit(string name, Vector3 position)
        {
            GameObject go = new GameObject(name);
            go.transform.position = position;
            go.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
            return go.AddComponent<NodeTechpriest>();
        }


        /// <summary>
        /// The point of the screen where the main camera sees the world position.
        /// </summary>
        public static Vector3 ScreenPoint(Vector3 world)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(world);
            return new Vector3(screen.x, screen.y, 0f);
        }
    }

    /// <summary>
    /// Gathers the errors and exceptions the engine logs (the engine catches what its callbacks
    /// throw and only logs it), so a test can tell that nothing failed on the way.
    /// </summary>
    public sealed class LogWatch : System.IDisposable
    {
        public readonly List<string> Errors = new List<string>();

        public LogWatch()
        {
            Application.logMessageReceived += OnLog;
        }

        void OnLog(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Error)
                Errors.Add(type + ": " + condition + "\n" + stackTrace);
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
        }
    }
}
