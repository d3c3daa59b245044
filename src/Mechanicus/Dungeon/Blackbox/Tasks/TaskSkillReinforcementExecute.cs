/*
 * Runs a reinforcement skill that deploys one troop taken from those not in battle and not dead
 * onto any walkable node of the 1x1 grid. When the caster is controllable and the current turn
 * belongs to a controllable entity, the deployed unit takes that turn's initiative. An animation,
 * a wait and a VFX are queued before the deployment task runs. If there are no candidates, or
 * nothing is spawned, the skill ends early without running the base execution.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Data.Grid;
using UnityEngine;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillReinforcementExecute : TaskINodeSkillableSkillExecute
    {
        INodeDestroyable target;

        #region Constructors

        public TaskSkillReinforcementExecute()
        {
        }

        public TaskSkillReinforcementExecute(INodeSkillable nodeSkillable, ISkill skill, INodeDestroyable target) : base(nodeSkillable, skill)
        {
            this.target = target;
        }

        #endregion Constructors

        #region Methods

        private IEnumerable<INodePlayable> GetPlayables()
        {
            var notInBattleNotDead = DungeonManager.GetTroopsNotInBattleNotDead();
            foreach (var notInBatte in notInBattleNotDead)
            {
                yield return notInBatte;
            }
        }

        public override IEnumerator Execute()
        {
            // The candidates are turned into a list so they can be counted and passed to the
            // deploy task.
            var playables = GetPlayables().ToList();
            if (playables.Count == 0)
            {
                AddStepError();
                yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
                yield break;
            }

            List<INodePlayable> spawned = null;
            // Stays null unless the caster is an INodeControllable and the current turn entity is
            // a TurnEntityControllable. In that case the spawned troop shares the current turn's
            // initiative.
            int? overrideInitiative = null;
            var nodeControllable = item as INodeControllable;
            if (nodeControllable != null)
            {
                if (BattleManager.TurnManager.GetCurrentTurnEntity() is TurnEntityControllable turnEntityControllable)
                {
                    overrideInitiative = turnEntityControllable.GetInitiative();
                }
            }
            
            // Every non-null walkable node of the 1x1 grid is allowed, with no distance limit from
            // the caster.
            HashSet<GridNode> availableGridNodes = new HashSet<GridNode>();
            foreach (var gridNode in BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1).GetNodes())
            {
                if (gridNode == null || gridNode.Walkable == false) continue;
                
                availableGridNodes.Add(gridNode);
            }
            
            // Free deployment limited to one unit. The end callback stores the spawned list, which
            // is only read after the task has been awaited.
            var task = new TaskBattleDeployMechanicusEntities(playables, true).OverrideAvailableGridNodes(availableGridNodes).SetFreeDeployment().SetLimitDeployment(1).SetOnEnd(b => { spawned = b; });
            if (overrideInitiative != null)
            {
                task.SetOverrideInitiative((int)overrideInitiative);
            }

            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Hacking, true));

            AppendStep(new StepWait(1.2f));

            AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().prayerUsed, item.GetCenterPosition()));

            yield return Execute(task);
            
            // After deployment the controllable caster's skill bar and control UI are shown again.
            if (nodeControllable != null)
            {
                
                AppendStep(new StepUISkillsShow(nodeControllable));
                AppendStep(new StepUIControlShow());
            }

            // If the callback never ran or returned no units, the base execution is skipped but
            // the skill is still ended.
            if (spawned == null || spawned.Count == 0)
            {
                yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
                yield break;
            }

            yield return base.Execute();

            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }

        #endregion Methods
    }
}
