using System.Collections;
using I2.Loc;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A techpriest standing on a hack position of a necron device scans it, once: the device is
    /// marked scanned, its health becomes known, and the techpriest counts one more scan.
    /// </summary>
    public class TaskNodeNecronPropsScan : TaskItem<NodeNecronProps>
    {
        private const float SCAN_DURATION = 1f;

        private const float TEXT_DURATION = 1.5f;

        private readonly NodeTechpriest techpriest;

        public TaskNodeNecronPropsScan(NodeNecronProps nodeNecronProps, NodeTechpriest techpriest) : base(nodeNecronProps)
        {
            this.techpriest = techpriest;
        }

        public override IEnumerator Execute()
        {
            // The device may be listed once per hack position the techpriest stands on; only the
            // first pass scans it.
            if (item == null || item.IsScanned())
            {
                yield break;
            }

            item.Scan();

            if (techpriest != null && techpriest.data.statistics != null)
            {
                techpriest.data.statistics.AddEnemyScanned();
            }

            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, item.GetCenterPosition()));

            if (techpriest != null)
            {
                AppendStep(new StepINodeLookAt(techpriest, item.GetCenterPosition(), 360f));
                AppendStep(new StepINodeAnimateStateFactory(techpriest, NodeConfig.TRIGGER.Hacking, true));
            }

            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
            if (library != null && library.servoskullScanObject != null)
            {
                AppendStep(new StepVFXPlay<VFX>(library.servoskullScanObject, item.GetCenterPosition()));
            }

            AppendStep(new StepWait(SCAN_DURATION));
            AppendStep(new StepHUDINodeTextInfoShow(item, TEXT_DURATION).SetLine1(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Scan), Color.white));

            AddAction(new ActionINodeDestroyableRevealLife(item));

            yield return WaitUntilTimelineEmpty.Default;
        }

        protected override string AddToStringInfo()
        {
            return "techpriest: " + techpriest;
        }
    }
}
