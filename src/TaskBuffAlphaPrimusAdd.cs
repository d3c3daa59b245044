/*
 * Switches the buffed node to its Alpha Primus look by calling SetAlphaPrimus on the
 * NodeSkitariiVanguardAlphaPrimusSwitch found under its renderer. It queues no steps and ends at
 * once.
 */
using UnityEngine;
using System.Collections;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;

public class TaskBuffAlphaPrimusAdd : TaskBuff<BuffAlphaPrimus>
{
		public override IEnumerator Execute()
		{
                 nodeBuffable.Get().nodeRenderer.GetComponentInChildren<NodeSkitariiVanguardAlphaPrimusSwitch>().SetAlphaPrimus();
                 yield break;
		}
}
