/*
 * Holds the tile, road, shape and bridge assets used to build dungeon maps, plus a 16 by 16
 * boolean pattern edited as a grid in the inspector, and hands out random picks from three of its
 * lists. Unity's serialization callbacks route through Odin's UnitySerializationUtility, which
 * packs the fields Unity cannot store into serializationData before saving and restores them after
 * loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveVik;
using ZenveVik.AssetLibrary;
using ZenveVik.Engine3D;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using Mechanicus;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Rewired;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.Data.Libraries
{
	[ScriptExecution(-9999)]
	public class MapLibrary : AssetLibrary, ISerializationCallbackReceiver, ISupportsPrefabSerialization
	{
		SerializationData ISupportsPrefabSerialization.SerializationData
		{
			get
			{
				return this.serializationData;
			}
			set
			{
				this.serializationData = value;
			}
		}

		void ISerializationCallbackReceiver.OnAfterDeserialize()
		{
			UnitySerializationUtility.DeserializeUnityObject(this, ref this.serializationData, null);
		}

		void ISerializationCallbackReceiver.OnBeforeSerialize()
		{
			UnitySerializationUtility.SerializeUnityObject(this, ref this.serializationData, false, null);
		}

		/// <summary>
		/// Random.Range with int arguments excludes the upper bound, so with 4 tiles the index is 0
		/// to 3; an empty list gives Range(0, 0) = 0 and the indexer throws. The room and column
		/// shape pickers below work the same way.
		/// </summary>
		public GridTile GetRandomGridTile()
		{
			return this.gridTiles[UnityEngine.Random.Range(0, this.gridTiles.Count)];
		}

		public RoomShape GetRandomRoomShape()
		{
			return this.roomShapes[UnityEngine.Random.Range(0, this.roomShapes.Count)];
		}

		public ColumnShape GetRandomColumnShape()
		{
			return this.columnShapes[UnityEngine.Random.Range(0, this.columnShapes.Count)];
		}

		/// <summary>
		/// Backing store for Odin's serialized form; only the interface members and callbacks above
		/// read or write it.
		/// </summary>
		[UnityEngine.SerializeField]
		[HideInInspector]
		[ExcludeDataFromInspector]
		private SerializationData serializationData;

		public List<GridTile> gridTiles;

		public RoomTile roomTile;

		public RoadTile roadLine;

		public RoadTile roadCorner;

		[SerializeField]
		private List<RoomShape> roomShapes;

		[SerializeField]
		private List<ColumnShape> columnShapes;

		public GridTile prBridgeStart;

		public GridTile prBridgeMiddle;

		public GridTile prBridgeBroken;

		public GridTile prBridgeEnd;

		[TableMatrix(DrawElementMethod = "DrawColoredEnumElement", ResizableColumns = false, HideColumnIndices = true, HideRowIndices = true, SquareCells = true), HorizontalGroup(0f, 0, 0, 0, Width = 150f, Title = "Pattern")]
		public bool[,] pattern = new bool[16, 16];
	}
}
