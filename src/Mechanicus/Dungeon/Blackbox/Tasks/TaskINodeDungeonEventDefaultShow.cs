/*
 * Shows the UI trigger for a default dungeon event unless the event's data marks it to run
 * automatically. The step is appended to the timeline, and the task ends without yielding anything
 * further.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeDungeonEventDefaultShow : TaskItem<INodeDungeonEvent>
    {
        private float scale;

        public TaskINodeDungeonEventDefaultShow(INodeDungeonEvent nodeEvent, float scale) : base(nodeEvent)
        {
            this.scale = scale;
        }

        public override IEnumerator Execute()
        {
            // Events flagged autoExecute get no trigger, so for them nothing is appended and the
            // task ends with no step.
            if (!item.GetDungeonEvent().autoExecute)
            {
                AppendStep(new StepUIDungeonEventTriggerShow(item));
            }
            yield break;
        }
    }
 }
