/*
 * Asset, created from the asset menu, that pairs a room prefab with a list of 2D cell coordinates.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
namespace Mechanicus.Dungeon.Entities
{
	[CreateAssetMenu(menuName = "RoomShape")]
	public class RoomShape : SerializedScriptableObject
	{
		public List<Vector2> cells;
		public GameObject prefabShape;
	}
}
