/*
 * Queues two timeline steps: HUD text on the buffed node showing the localized slow label in the
 * attack color, with 1.3f as its argument, followed by a one-shot movement-reduced sound event.
 */
using System.Collections;
using I2.Loc;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.Utils.I2Localization;

public class TaskBuffTeslaMovementAdd : TaskBuff<BuffRadiumBullets>
{
    public override IEnumerator Execute()
    {
        AppendStep(new StepHUDINodeTextInfoShow(nodeBuffable, 1.3f).SetLine2(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Slow), ColorConstant.attackColor));
        AppendStep(new StepFmodEventPlayOneShot("event:/SFX/M_Mouvement_Reduced"));
        yield break;
    }
}
