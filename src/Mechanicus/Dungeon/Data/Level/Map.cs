using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.Interfaces;
using ZenveVik.Utils.BFS;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// The dungeon map of an expedition: rooms laid on a grid of cells, the roads joining them, the
    /// floor under them, the events they hold and the squad pointers walking them. It is built in
    /// stages, the same for a new dungeon and a loaded one: rooms (SetupRoom, GenerateRoom), roads
    /// (SetupConnection, GenerateConnection), then the floor. Cell (x, y) lies at x, y cells from
    /// the container, on its x and z axes.
    /// </summary>
    public class Map : IBoundable
    {
        /// <summary>
        /// World size of a cell.
        /// </summary>
        public const float CELL_SIZE = 1f;

        /// <summary>
        /// World bounds of the cells of the map, kept with the save.
        /// </summary>
        public Bounds bounds;

        private readonly Transform container;
        private readonly List<RoomTile> roomTiles = new List<RoomTile>();
        private readonly Dictionary<Vector2, RoomTile> roomsByCell = new Dictionary<Vector2, RoomTile>();
        private readonly List<RoomConnection> roomConnections = new List<RoomConnection>();
        private readonly List<GameObject> floorTiles = new List<GameObject>();
        private readonly List<NodeDungeonPointer> mechanicusPointers = new List<NodeDungeonPointer>();
        private RoomTile startRoom;

        public Map(Transform container, Bounds bounds)
        {
            this.container = container;
            this.bounds = bounds;
        }

        Bounds IBoundable.Get()
        {
            return this.bounds;
        }

        #region Grid
        public Vector3 GridToWorld(Vector2 gridPosition)
        {
            Vector3 origin = this.container != null ? this.container.position : Vector3.zero;
            return origin + new Vector3(gridPosition.x * CELL_SIZE, 0f, gridPosition.y * CELL_SIZE);
        }

        /// <summary>
        /// The cell under a world position.
        /// </summary>
        public Vector2 WorldToGrid(Vector3 worldPosition)
        {
            Vector3 origin = this.container != null ? this.container.position : Vector3.zero;
            Vector3 local = worldPosition - origin;
            return new Vector2(Mathf.Round(local.x / CELL_SIZE), Mathf.Round(local.z / CELL_SIZE));
        }

        private void Encapsulate(Vector2 cell)
        {
            Vector3 world = GridToWorld(cell);
            Bounds cellBounds = new Bounds(world, new Vector3(CELL_SIZE, 0f, CELL_SIZE));
            if (this.bounds.size == Vector3.zero && this.bounds.center == Vector3.zero && this.roomsByCell.Count == 0)
            {
                this.bounds = cellBounds;
                return;
            }
            this.bounds.Encapsulate(cellBounds);
        }
        #endregion

        #region Rooms
        /// <summary>
        /// Places a room of the given shape with its origin on the base cell. The room is known by
        /// its base cell.
        /// </summary>
        public RoomTile SetupRoom(Vector2 basePosition, RoomShape roomShape)
        {
            MapLibrary mapLibrary = AssetLibrary.Get<MapLibrary>();
            RoomTile roomTile;
            if (mapLibrary != null && mapLibrary.roomTile != null)
            {
                roomTile = Object.Instantiate(mapLibrary.roomTile, this.container);
            }
            else
            {
                GameObject go = new GameObject("RoomTile");
                if (this.container != null)
                {
                    go.transform.SetParent(this.container, false);
                }
                roomTile = go.AddComponent<RoomTile>();
            }

            roomTile.name = "RoomTile " + basePosition;
            roomTile.transform.position = GridToWorld(basePosition);
            roomTile.Setup(this, basePosition, roomShape);
            AddRoom(roomTile);
            return roomTile;
        }

        private void AddRoom(RoomTile roomTile)
        {
            this.roomTiles.Add(roomTile);
            foreach (Vector2 cell in roomTile.GetCells())
            {
                Encapsulate(cell);
                this.roomsByCell[cell] = roomTile;
            }
        }

        /// <summary>
        /// Gives a placed room the battle it leads to.
        /// </summary>
        public void GenerateRoom(RoomTile roomTile, RoomData roomData, RoomTemplateData.TEMPLATE template, Room.TYPE roomType)
        {
            if (roomTile == null)
            {
                return;
            }
            roomTile.Generate(roomData, template, roomType);
        }

        /// <summary>
        /// The room known by the position, else the room covering that cell, else null.
        /// </summary>
        public RoomTile GetRoom(Vector2 position)
        {
            // A saved room may be known by another position than its base cell.
            foreach (RoomTile roomTile in this.roomTiles)
            {
                if (roomTile != null && roomTile.GetPosition() == position)
                {
                    return roomTile;
                }
            }

            RoomTile room;
            if (this.roomsByCell.TryGetValue(position, out room))
            {
                return room;
            }
            return null;
        }

        public RoomTile GetRoomAtCell(Vector2 cell)
        {
            RoomTile room;
            this.roomsByCell.TryGetValue(cell, out room);
            return room;
        }

        public IEnumerable<RoomTile> GetRoomTiles()
        {
            return this.roomTiles.Where(room => room != null).ToList();
        }

        public void SetStartRoom(RoomTile room)
        {
            this.startRoom = room;
        }

        public RoomTile GetStartRoom()
        {
            return this.startRoom;
        }
        #endregion

        #region Connections
        /// <summary>
        /// Joins the room covering baseStart to the one covering baseEnd.
        /// </summary>
        public RoomConnection SetupConnection(Vector2 baseStart, DungeonConfig.POSITION room1Direction, Vector2 baseEnd, DungeonConfig.POSITION room2Direction)
        {
            RoomConnection connection = new RoomConnection(baseStart, room1Direction, baseEnd, room2Direction);
            connection.SetRooms(GetRoomAtCell(baseStart), GetRoomAtCell(baseEnd));
            this.roomConnections.Add(connection);
            return connection;
        }

        /// <summary>
        /// Lays the road tiles of the connection, straight ones and turning ones.
        /// </summary>
        public void GenerateConnection(RoomConnection connection)
        {
            if (connection == null)
            {
                return;
            }

            MapLibrary mapLibrary = AssetLibrary.Get<MapLibrary>();
            List<Vector2> road = connection.GetRoadCells();
            for (int i = 0; i < road.Count; i++)
            {
                Vector2 previous = i == 0 ? connection.GetBaseStart() : road[i - 1];
                Vector2 next = i == road.Count - 1 ? connection.GetBaseEnd() : road[i + 1];
                Vector2 directionIn = road[i] - previous;
                Vector2 directionOut = next - road[i];
                bool isCorner = directionIn != directionOut && directionIn != Vector2.zero && directionOut != Vector2.zero;

                RoadTile prefab = mapLibrary != null ? (isCorner ? mapLibrary.roadCorner : mapLibrary.roadLine) : null;
                RoadTile roadTile;
                if (prefab != null)
                {
                    roadTile = Object.Instantiate(prefab, this.container);
                }
                else
                {
                    GameObject go = new GameObject("RoadTile");
                    if (this.container != null)
                    {
                        go.transform.SetParent(this.container, false);
                    }
                    roadTile = go.AddComponent<RoadTile>();
                }

                roadTile.transform.position = GridToWorld(road[i]);
                roadTile.transform.rotation = Quaternion.Euler(0f, GetRoadAngle(directionIn, directionOut, isCorner), 0f);
                roadTile.Setup(road[i], isCorner);
                connection.AddRoadTile(roadTile);
                Encapsulate(road[i]);
            }
        }

        /// <summary>
        /// A straight tile runs along z at 0 degrees. A turning tile joins its entry side to its
        /// exit side; at 0 degrees it joins the +x side to the -z side.
        /// </summary>
        private static float GetRoadAngle(Vector2 directionIn, Vector2 directionOut, bool isCorner)
        {
            if (!isCorner)
            {
                Vector2 direction = directionIn != Vector2.zero ? directionIn : directionOut;
                return Mathf.Abs(direction.x) > 0f ? 90f : 0f;
            }

            // Sides of the cell the road touches: where it comes from and where it goes.
            Vector2 sideA = -directionIn;
            Vector2 sideB = directionOut;
            float angleA = Mathf.Atan2(sideA.x, sideA.y) * Mathf.Rad2Deg;
            float angleB = Mathf.Atan2(sideB.x, sideB.y) * Mathf.Rad2Deg;
            // At 0 degrees the sides are +x (90) and -z (180): the tile turns so that +x goes to the
            // side that has the other one a quarter turn clockwise after it.
            float first = Mathf.DeltaAngle(angleA, angleB) > 0f ? angleA : angleB;
            return Mathf.Repeat(first - 90f, 360f);
        }

        public List<RoomConnection> GetRoomConnections()
        {
            return this.roomConnections;
        }
        #endregion

        #region Floor
        /// <summary>
        /// Lays a floor tile under every cell of every room.
        /// </summary>
        public void GenerateFloor()
        {
            foreach (GameObject floorTile in this.floorTiles)
            {
                if (floorTile != null)
                {
                    Object.Destroy(floorTile);
                }
            }
            this.floorTiles.Clear();

            MapLibrary mapLibrary = AssetLibrary.Get<MapLibrary>();
            if (mapLibrary == null || mapLibrary.gridTiles == null || mapLibrary.gridTiles.Count == 0)
            {
                return;
            }

            foreach (RoomTile roomTile in GetRoomTiles())
            {
                foreach (Vector2 cell in roomTile.GetCells())
                {
                    GridTile prefab = mapLibrary.GetRandomGridTile();
                    if (prefab == null)
                    {
                        continue;
                    }

                    GridTile gridTile = Object.Instantiate(prefab, this.container);
                    gridTile.transform.position = GridToWorld(cell);
                    this.floorTiles.Add(gridTile.gameObject);
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Creates the node of the event at a world position, under the map.
        /// </summary>
        public GameObject SpawnEvent(DungeonEvent dungeonEvent, Vector3 worldPosition)
        {
            if (dungeonEvent == null || ReferenceEquals(dungeonEvent.node, null))
            {
                return null;
            }

            GameObject prefab = dungeonEvent.node.GetGameObject();
            if (prefab == null)
            {
                return null;
            }

            GameObject go = Object.Instantiate(prefab, this.container);
            go.name = prefab.name;
            go.transform.position = worldPosition;
            return go;
        }

        /// <summary>
        /// Spawns an event accepted by the room on a free cell of it, with the objective and glyphs
        /// given when it was accepted. Null when the room is unknown, full or the event has no node
        /// of type T.
        /// </summary>
        public T AddEvent<T>(DungeonEvent dungeonEvent, Vector2 roomPosition) where T : class, INodeDungeonEvent
        {
            return AddEvent<T>(dungeonEvent, null, roomPosition);
        }

        public T AddEventGlyph<T>(DungeonEvent dungeonEvent, IEnumerable<Glyph> glyphs, Vector2 roomPosition) where T : class, INodeDungeonEvent
        {
            return AddEvent<T>(dungeonEvent, glyphs, roomPosition);
        }

        private T AddEvent<T>(DungeonEvent dungeonEvent, IEnumerable<Glyph> glyphs, Vector2 roomPosition) where T : class, INodeDungeonEvent
        {
            RoomTile room = GetRoom(roomPosition);
            if (room == null || dungeonEvent == null)
            {
                return null;
            }

            Vector2? cell = room.GetFreeCell();
            if (!cell.HasValue)
            {
                return null;
            }

            GameObject go = SpawnEvent(dungeonEvent, GridToWorld(cell.Value));
            if (go == null)
            {
                return null;
            }

            T nodeEvent = go.GetComponent<T>();
            if (nodeEvent == null)
            {
                Object.Destroy(go);
                return null;
            }

            RoomTile.PendingEvent pending = room.TakePendingEvent(dungeonEvent);
            if (glyphs == null && pending != null)
            {
                glyphs = pending.glyphs;
            }

            room.ReserveCell(cell.Value, nodeEvent);
            nodeEvent.Setup(dungeonEvent, glyphs, room.GetPosition(), pending != null ? pending.objective : null);
            room.AddNodeEvent(nodeEvent);
            return nodeEvent;
        }

        /// <summary>
        /// Spawns a door event on the given cell of the room.
        /// </summary>
        public T AddEventDoor<T>(DungeonEvent dungeonEvent, Vector2 roomPosition, Vector2 position) where T : class, INodeDungeonEvent
        {
            RoomTile room = GetRoom(roomPosition);
            if (room == null || dungeonEvent == null)
            {
                return null;
            }

            GameObject go = SpawnEvent(dungeonEvent, GridToWorld(position));
            if (go == null)
            {
                return null;
            }

            T nodeEvent = go.GetComponent<T>();
            if (nodeEvent == null)
            {
                Object.Destroy(go);
                return null;
            }

            room.ReserveCell(position, nodeEvent);
            nodeEvent.Setup(dungeonEvent, null, room.GetPosition(), null);
            INodeDungeonEventDoor door = nodeEvent as INodeDungeonEventDoor;
            if (door != null)
            {
                room.AddNodeEventDoor(door);
            }
            else
            {
                room.AddNodeEvent(nodeEvent);
            }
            return nodeEvent;
        }

        /// <summary>
        /// Every event node of the map, doors included.
        /// </summary>
        public IEnumerable<INodeDungeonEvent> GetAllEvents()
        {
            List<INodeDungeonEvent> events = new List<INodeDungeonEvent>();
            foreach (RoomTile roomTile in GetRoomTiles())
            {
                events.AddRange(roomTile.GetNodeEvents());
                foreach (INodeDungeonEventDoor door in roomTile.GetNodeEventsDoor())
                {
                    events.Add(door);
                }
            }
            return events;
        }
        #endregion

        #region Distances
        /// <summary>
        /// Number of roads between the start room and the room farthest from it; 0 without start
        /// room.
        /// </summary>
        public int GetFarthestRoomPositionFromStart()
        {
            int farthest = 0;
            foreach (BFSData<RoomTile> data in GetRoomsFromStart())
            {
                farthest = Mathf.Max(farthest, data.range);
            }
            return farthest;
        }

        /// <summary>
        /// The rooms that many roads away from the start room, the start room itself for 0.
        /// </summary>
        public IEnumerable<RoomTile> GetRoomsAtPositionFromStart(int position)
        {
            foreach (BFSData<RoomTile> data in GetRoomsFromStart())
            {
                if (data.range == position)
                {
                    yield return data.node;
                }
            }
        }

        private IEnumerable<BFSData<RoomTile>> GetRoomsFromStart()
        {
            if (this.startRoom == null)
            {
                return new List<BFSData<RoomTile>>();
            }

            BFSRoomTile bfs = new BFSRoomTile(this.startRoom) { returnStart = true };
            bfs.Calculate();
            return bfs.GetNodesData().ToList();
        }
        #endregion

        #region Pointers
        public void AddMechanicusPointer(NodeDungeonPointer pointer, Vector2 gridPosition, Vector3 worldPosition)
        {
            if (pointer == null)
            {
                return;
            }

            if (!this.mechanicusPointers.Contains(pointer))
            {
                this.mechanicusPointers.Add(pointer);
            }
            pointer.data.position = gridPosition;
            pointer.transform.position = worldPosition;
        }

        public IEnumerable<NodeDungeonPointer> GetMechanicusPointers()
        {
            return this.mechanicusPointers.Where(pointer => pointer != null).ToList();
        }

        /// <summary>
        /// A cell of the room free of events and of other pointers, nearest the middle of the room,
        /// and its world position. The middle of the room when every cell is taken.
        /// </summary>
        public Vector2 GetGridPositionForPointer(RoomTile room, out Vector3 position)
        {
            List<Vector2> cells = room.GetCells().ToList();
            Vector2 middle = Vector2.zero;
            foreach (Vector2 cell in cells)
            {
                middle += cell;
            }
            if (cells.Count > 0)
            {
                middle /= cells.Count;
            }

            HashSet<Vector2> taken = new HashSet<Vector2>(this.mechanicusPointers.Where(pointer => pointer != null).Select(pointer => pointer.data.position));
            Vector2? eventFree = null;
            foreach (Vector2 cell in cells.OrderBy(c => Vector2.Distance(c, middle)))
            {
                if (taken.Contains(cell))
                {
                    continue;
                }
                if (!IsEventCell(room, cell))
                {
                    position = GridToWorld(cell);
                    return cell;
                }
                if (!eventFree.HasValue)
                {
                    eventFree = cell;
                }
            }

            Vector2 result = eventFree ?? new Vector2(Mathf.Round(middle.x), Mathf.Round(middle.y));
            position = GridToWorld(result);
            return result;
        }

        private bool IsEventCell(RoomTile room, Vector2 cell)
        {
            foreach (INodeDungeonEvent nodeEvent in room.GetNodeEvents())
            {
                if (WorldToGrid(nodeEvent.GetGameObject().transform.position) == cell)
                {
                    return true;
                }
            }
            foreach (INodeDungeonEventDoor nodeEvent in room.GetNodeEventsDoor())
            {
                if (WorldToGrid(nodeEvent.GetGameObject().transform.position) == cell)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Destroys everything the map created.
        /// </summary>
        public void Clear()
        {
            foreach (INodeDungeonEvent nodeEvent in GetAllEvents())
            {
                Object.Destroy(nodeEvent.GetGameObject());
            }
            foreach (RoomConnection connection in this.roomConnections)
            {
                foreach (RoadTile roadTile in connection.GetRoadTiles(connection.GetRoom1()))
                {
                    if (roadTile != null)
                    {
                        Object.Destroy(roadTile.gameObject);
                    }
                }
            }
            foreach (GameObject floorTile in this.floorTiles)
            {
                if (floorTile != null)
                {
                    Object.Destroy(floorTile);
                }
            }
            foreach (NodeDungeonPointer pointer in GetMechanicusPointers())
            {
                Object.Destroy(pointer.gameObject);
            }
            foreach (RoomTile roomTile in GetRoomTiles())
            {
                Object.Destroy(roomTile.gameObject);
            }

            this.roomTiles.Clear();
            this.roomsByCell.Clear();
            this.roomConnections.Clear();
            this.floorTiles.Clear();
            this.mechanicusPointers.Clear();
            this.startRoom = null;
        }
    }
}
