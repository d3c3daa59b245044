/*
 * Asset, created from the asset menu, that holds the prefab for a column shape.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
namespace Mechanicus.Dungeon.Entities
{
	[CreateAssetMenu(menuName = "ColumnShape")]
	public class ColumnShape : SerializedScriptableObject
	{
		public GameObject prefabShape; 
	}
}
