/*
 * Grants cognition when a node carrying the dead-scan buff is hit by a node of a non-Mechanicus
 * player: it plays a cognition-extraction effect sized to the buffed node, shows a gain line on
 * its HUD, then adds one tactical point to that node's player.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskBuffDeadScanHit : TaskBuff<BuffDeadScan>, ITaskBuffHit
	{
		/// <summary>
		/// Filled only by ITaskBuffHit.SetSource, so it must be called before Execute; while it
		/// stays null, Execute ends with no effect.
		/// </summary>
		private INode source;


		public override IEnumerator Execute()
		{
			var nodePlayer = this.source as INodePlayer;
			// The hitter must be a player node whose player is not of the Mechanicus faction; any
			// other source ends the task here.
			if (nodePlayer == null || nodePlayer.GetPlayer().Faction.type == Faction.TYPE.MECHANICUS)
			{
				yield break;
			}

			if (this.nodeBuffable == null)
			{
				yield break;
			}

			this.AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().cognitionExtractionAlone, this.nodeBuffable.GetCenterPosition(), Vector3.forward)
					.SetScale(Vector3.one * this.nodeBuffable.GetSize())
			);
			this.AppendStep(new StepHUDINodeTextInfoShow(this.nodeBuffable, 1.3f)
				.SetLine3(I2.Loc.ScriptLocalization.Effects.HUD_Gain_Cognition.Format(1), Mechanicus.Data.Constants.ColorConstant.cognitionUIColor)
			);
			// The HUD text is formatted with 1 to match the single point added here, and this
			// coroutine waits for that nested task to finish.
			yield return this.Execute(new TaskNodePlayerTacticalPointAdd(this.nodeBuffable.GetNodePlayer(), 1));
		}

		void ITaskBuffHit.SetSource(INode node)
		{
			this.source = node;
		}
	}
}
