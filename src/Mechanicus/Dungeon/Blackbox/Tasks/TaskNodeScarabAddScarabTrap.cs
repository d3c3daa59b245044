/*
 * Calls scarabs from a nest back into a swarm: camera, effect and sound steps come first, then the
 * swarm takes what it can and the nest records it, and only if some came does the swarm play its
 * repair animation, recompute its life and show its health bar for a second.
 */
using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A scarab swarm calls scarabs out of a nest: up to nbScarabs come back to the swarm (never
    /// past a full swarm), bringing their health with them, and the nest counts them. A shut nest
    /// gives nothing.
    /// </summary>
    public class TaskNodeScarabAddScarabTrap : TaskItem<NodeScarabs>
    {
        private const string SFX_SCARABS = "event:/SFX/Character/Scarab/M_SFX_Deplacement_Scarabs";

        private readonly NodeScarabsTrap trap;

        private readonly int nbScarabs;

        public TaskNodeScarabAddScarabTrap(NodeScarabs scarabs, NodeScarabsTrap trap, int nbScarabs) : base(scarabs)
        {
            this.trap = trap;
            this.nbScarabs = nbScarabs;
        }

        public override IEnumerator Execute()
        {
            if (item == null || trap == null || nbScarabs <= 0 || !trap.IsActive())
            {
                yield break;
            }

            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, trap.GetCenterPosition()));

            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
            if (library != null && library.spyderSpawnScarab != null)
            {
                AppendStep(new StepVFXPlay<VFX>(library.spyderSpawnScarab, trap.GetCenterPosition()));
            }

            // These steps are queued before the count is known, so they play even when a full
            // swarm takes none.
            AppendStep(new StepFmodEventPlayOneShotAttached(SFX_SCARABS, item.Get().gameObject));

            // AddScarabs returns how many the swarm really took, which may be fewer than asked;
            // the nest records that count, not nbScarabs.
            int added = item.AddScarabs(nbScarabs);
            trap.AddSpawned(added);
            if (added <= 0)
            {
                yield break;
            }

            AppendStep(new StepNodeScarabsAnimateState(item, NodeConfig.TRIGGER.Repaired));
            AppendStep(new StepHUDINodeDestroyableHealthShow(item));

            // The life update runs while the health bar is shown, so the bar is visible as it
            // changes before it hides.
            yield return Execute(new TaskINodeDestroyableUpdateLife(item));

            AppendStep(new StepWait(1f));
            AppendStep(new StepHUDINodeDestroyableHealthHide(item));
        }

        protected override string AddToStringInfo()
        {
            return "trap: " + trap + " scarabs: " + nbScarabs;
        }
    }
}
