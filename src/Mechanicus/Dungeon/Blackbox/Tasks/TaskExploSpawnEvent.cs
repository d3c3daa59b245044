/*
 * Spawns a dungeon event on the map through the subclass's AddEvent. It then waits one frame,
 * appends a numeric suffix to the spawned object's name, runs an object-initialise task on it and
 * waits one more frame. Subclasses choose the map spawn call and may extend Execute after
 * base.Execute finishes. GetNodeEvent returns the spawned node, which is null before Execute runs
 * or when AddEvent returned nothing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using Mechanicus.Config;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public abstract class TaskExploSpawnEvent<T> : Task where T : INodeDungeonEvent
    {
        protected Map map;
        protected DungeonEvent dungeonEvent;
        protected Vector2 roomPosition;
        private T nodeDungeonEvent;
        /// <summary>
        /// Static fields exist once per closed generic type, so door spawns and INodeDungeonEvent
        /// spawns (default and glyph) keep separate counters. Within one type it goes up by one on
        /// each successful spawn and is not reset here.
        /// </summary>
        private static int index = 0;

        public TaskExploSpawnEvent(Map map, DungeonEvent dungeonEvent, Vector2 roomPosition)
        {
            this.map = map;
            this.dungeonEvent = dungeonEvent;
            this.roomPosition = roomPosition;
        }

        public override IEnumerator Execute()
        {
            nodeDungeonEvent = AddEvent();
            // When AddEvent returns null the task ends at once: the object is not renamed or
            // initialised, and GetNodeEvent keeps returning null.
            if (nodeDungeonEvent == null)
            {
                yield break;
            }
            // The spawned object is renamed and initialised only after one frame has passed.
            yield return new ZenveVik.Utils.YieldInstruction.CustomWaitForNextFrame();
            // The first spawn of a given type gets " 0" added to its name, the next " 1", and so
            // on.
            nodeDungeonEvent.GetGameObject().name += " " + index;
            index++;
            yield return Execute(new TaskObjectInitialize(nodeDungeonEvent.GetGameObject()));
            yield return new ZenveVik.Utils.YieldInstruction.CustomWaitForNextFrame();
        }

        protected abstract T AddEvent();
        
        [CanBeNull]
        public T GetNodeEvent()
        {
            return nodeDungeonEvent;
        }
    }
}
