/*
 * Empty sealed component whose type alone marks an object as a grid tile.
 */
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	public sealed class GridTile : MonoBehaviour
	{
	}
}
