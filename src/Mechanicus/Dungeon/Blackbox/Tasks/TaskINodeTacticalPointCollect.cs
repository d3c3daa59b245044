using System.Collections;
using I2.Loc;
using Mechanicus.Data.Constants;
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
    /// Extracts cognition points out of a holder: they leave the holder, count against what the
    /// hacker may still collect this turn, and go to the hacker's side (or to the side collecting
    /// directly, as at the end of a won battle). The extraction is shown flying from the holder to
    /// the collector.
    /// </summary>
    public class TaskINodeTacticalPointCollect : TaskItem<INodeTacticalPointCollectable>
    {
        private const float TEXT_DURATION = 1.3f;

        private readonly INodeHacker hacker;

        private readonly NodePlayer nodePlayer;

        private readonly int nbTacticalPoint;

        public TaskINodeTacticalPointCollect(INodeTacticalPointCollectable collectable, INodeHacker hacker, int nbTacticalPoint) : base(collectable)
        {
            this.hacker = hacker;
            this.nbTacticalPoint = nbTacticalPoint;
        }

        public TaskINodeTacticalPointCollect(INodeTacticalPointCollectable collectable, NodePlayer nodePlayer, int nbTacticalPoint) : base(collectable)
        {
            this.nodePlayer = nodePlayer;
            this.nbTacticalPoint = nbTacticalPoint;
        }

        public override IEnumerator Execute()
        {
            if (item == null || nbTacticalPoint <= 0)
            {
                yield break;
            }

            int taken = Take(nbTacticalPoint);
            if (taken <= 0)
            {
                yield break;
            }

            if (hacker != null)
            {
                hacker.Collect(taken);
            }

            AddStatistics(taken);

            INode collector = GetCollector();
            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
            if (library != null)
            {
                if (collector != null && collector.Get() != null)
                {
                    if (library.cognitionExtraction != null)
                    {
                        Vector3 direction = collector.GetCenterPosition() - item.GetCenterPosition();
                        AppendStep(new StepVFXPlay<VFX>(library.cognitionExtraction, item.GetCenterPosition(), direction));
                    }
                }
                else if (library.cognitionExtractionAlone != null)
                {
                    AppendStep(new StepVFXPlay<VFX>(library.cognitionExtractionAlone, item.GetCenterPosition()));
                }
            }

            if (collector != null && collector.Get() != null)
            {
                AppendStep(new StepHUDINodeTextInfoShow(collector, TEXT_DURATION)
                    .SetLine1(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Cognition, taken), ColorConstant.cognitionUIColor));
            }

            yield return Execute(new TaskNodePlayerTacticalPointAdd(GetReceiver(), taken));
            yield return Execute(new TaskINodeTacticalPointRefresh(item));
        }

        /// <summary>
        /// Takes the points out of the holder and returns how many it gave.
        /// </summary>
        private int Take(int nb)
        {
            NodeTacticalPointNecronArchive archive = item as NodeTacticalPointNecronArchive;
            if (archive != null)
            {
                return archive.Collect(nb);
            }

            return Mathf.Min(nb, Mathf.Max(0, item.GetTacticalPoint()));
        }

        /// <summary>
        /// The node the points fly to: the hacker itself, or nothing when a side collects
        /// directly.
        /// </summary>
        private INode GetCollector()
        {
            return hacker as INode;
        }

        /// <summary>
        /// The side the hacker belongs to (a servoskull's owner for a servoskull), the Mechanicus
        /// when it has none.
        /// </summary>
        private NodePlayer GetReceiver()
        {
            if (nodePlayer != null)
            {
                return nodePlayer;
            }

            INodePlayer hackerPlayer = hacker as INodePlayer;
            if (hackerPlayer != null && hackerPlayer.GetNodePlayer() != null)
            {
                return hackerPlayer.GetNodePlayer();
            }

            INodeControllable owner = hacker != null ? hacker.GetINodeControllable() : null;
            if (owner != null && owner.GetNodePlayer() != null)
            {
                return owner.GetNodePlayer();
            }

            return DungeonManager.GetMechanicus();
        }

        /// <summary>
        /// A techpriest counts the points it extracted, including those of its servoskull.
        /// </summary>
        private void AddStatistics(int taken)
        {
            NodeTechpriest techpriest = hacker as NodeTechpriest;
            if (techpriest == null && hacker != null)
            {
                techpriest = hacker.GetINodeControllable() as NodeTechpriest;
            }

            if (techpriest != null && techpriest.data.statistics != null)
            {
                techpriest.data.statistics.AddCPExtracted(taken);
            }
        }

        protected override string AddToStringInfo()
        {
            return "points: " + nbTacticalPoint + " hacker: " + hacker + " player: " + nodePlayer;
        }
    }
}
