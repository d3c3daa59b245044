/*
 * Grants the buff's cpPerKill cognition points to the buffed node's player, with an extraction VFX
 * and a HUD line showing the gain. SetTarget fulfils ITaskBuffKill by storing the node passed in.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

public class TaskBuffCognitionPerKill : TaskBuff<BuffCognitionPerKill>, ITaskBuffKill
{
	private INode target;

	public override IEnumerator Execute()
	{
		if (nodeBuffable == null)
		{
			yield break;
		}
		// When SearchNodePlayerConstraints reports the cognition gauge full, the task stops before
		// any VFX or text, so no gain is shown.
		if( SearchNodePlayerConstraints.IsCognitionGaugeFull() )
		{
			yield break;
		}

		// The effect is scaled uniformly by the node's size; a size of 2 gives a scale of (2, 2,
		// 2).
		AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().cognitionExtractionAlone, nodeBuffable.GetCenterPosition(), Vector3.forward).SetScale(Vector3.one * nodeBuffable.GetSize()));
		AppendStep(new StepHUDINodeTextInfoShow(nodeBuffable, 1.3f).SetLine3(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Effects.HUD_Gain_Cognition, buff.cpPerKill), Mechanicus.Data.Constants.ColorConstant.cognitionUIColor));
		// The VFX and HUD steps are appended before the nested point-adding task runs.
		yield return Execute(new TaskNodePlayerTacticalPointAdd(nodeBuffable.GetNodePlayer(), buff.cpPerKill));
	}

	public void SetTarget(INode node)
	{
		this.target = node;
	}
}
