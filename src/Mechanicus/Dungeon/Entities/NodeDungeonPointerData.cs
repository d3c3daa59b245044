/*
 * Serialized data for a pointer: its position; Init does nothing.
 */
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	[Serializable]
	public class NodeDungeonPointerData
	{
		public void Init(NodeDungeonPointer node)
		{
		}

		public Vector2 position;
	}
}
