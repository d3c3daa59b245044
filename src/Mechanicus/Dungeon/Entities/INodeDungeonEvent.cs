using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// An event of the exploration map. Scene events have a node and a game object; simple events
	/// have neither and answer null.
	/// </summary>
	public interface INodeDungeonEvent
	{
		object Data { get; set; }

		GameObject GetGameObject();

		Node GetNode();

		void Setup(DungeonEvent dungeonEvent, IEnumerable<Glyph> glyphs, Vector2 roomPosition, Objective objective = null);

		Objective GetObjective();

		DungeonEventDialog EventDialog { get; set; }

		bool IsStarted { get; set; }

		bool IsEnded { get; set; }

		Vector2 GetRoom();

		DungeonEvent GetDungeonEvent();

		IEnumerable<Glyph> GetGlyphs();

		Task GetTaskShow(float scale);

		Task GetTaskHide();
	}
}
