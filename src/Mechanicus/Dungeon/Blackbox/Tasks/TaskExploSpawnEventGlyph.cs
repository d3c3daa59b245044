/*
 * Spawns a dungeon event that carries a set of glyphs, passing them to map.AddEventGlyph at the
 * room position. Naming, initialisation and frame waits come from the base spawn sequence.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.Config;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploSpawnEventGlyph : TaskExploSpawnEvent<INodeDungeonEvent>
    {
        /// <summary>
        /// Kept as given and handed to the map when the event spawns; it is not enumerated here.
        /// </summary>
        private readonly IEnumerable<Glyph> glyphs;

        public TaskExploSpawnEventGlyph(Map map, DungeonEvent dungeonEvent, IEnumerable<Glyph> glyphs, Vector2 roomPosition, Vector2? position = null) : base(map, dungeonEvent, roomPosition)
        {
            this.glyphs = glyphs;
        }

        protected override INodeDungeonEvent AddEvent()
        {
            return map.AddEventGlyph<INodeDungeonEvent>(dungeonEvent, glyphs, roomPosition);
        }
    }
}
