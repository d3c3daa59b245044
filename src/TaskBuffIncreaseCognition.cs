/*
 * Plays a cognition gain on the buffed node. After two gauge checks it appends camera,
 * praying-animation and wait steps, then runs the tactical point add for the Mechanicus player as
 * a sub-task. It then appends a VFX, a two-line HUD text and a closing wait. pointToAdd feeds both
 * the point add and the HUD text.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

public class TaskBuffIncreaseCognition<T> : TaskBuff<T> where T : Buff
{
    /// <summary>
    /// Defaults to one; both constructors overwrite it.
    /// </summary>
    private int pointToAdd = 1;

    public TaskBuffIncreaseCognition(int pointToAdd)
    {
        this.pointToAdd = pointToAdd;
    }

    /// <summary>
    /// Also sets the inherited nodeBuffable field, so Execute reads that node.
    /// </summary>
    public TaskBuffIncreaseCognition(INodeBuffable nodeBuffable, int pointToAdd)
    {
        this.nodeBuffable = nodeBuffable;
        this.pointToAdd = pointToAdd;
    }

    public override IEnumerator Execute()
    {
        // Ends the task unless the gauge reports empty; the full check after it adds a second
        // exit.
        if (SearchNodePlayerConstraints.IsCognitionGaugeEmpty() == false) yield break;
        if (SearchNodePlayerConstraints.IsCognitionGaugeFull()) yield break;

        AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeBuffable.GetCenterPosition()));
        AppendStep(new StepINodeAnimateStateFactory(nodeBuffable, NodeConfig.TRIGGER.Praying));
        AppendStep(new StepWait(1.3f));

        yield return Execute(new TaskNodePlayerTacticalPointAdd(DungeonManager.GetMechanicus(), pointToAdd));

        AppendStep(new StepVFXPlay<Mechanicus.Dungeon.Vfxs.VFX>(ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Dungeon.Data.Libraries.VFXLibrary>().cognitionExtractionAlone, nodeBuffable.GetCenterPosition(), nodeBuffable.GetCenterPosition()));
        AppendStep(new StepHUDINodeTextInfoShow(nodeBuffable, 1.3f).
            SetLine1(I2.Loc.ScriptLocalization.Effects.HUD_Gain_Cognition.Format(pointToAdd), Mechanicus.Data.Constants.ColorConstant.cognitionUIColor).
            SetLine2("Skill/EnhancedAnalyticsName".TranslateAndFormat(), Color.white));

        AppendStep(new StepWait(1.3f));
    }
}
