/*
 * Restores a saved battle from the SaveManager's battle data through a fixed chain of stages,
 * where each stage calls the next at its end. The chain copies turn and objective state, despawns
 * removed nodes, initialises the battle, and injects saved data into scene nodes or respawns
 * dynamic ones. It then runs per-node load tasks before and after a grid scan, and rebuilds
 * skills, buffs, area triggers and room hooks. Last, it shows the battle UI, starts music, and
 * resumes deployment or the current turn entity. Many stages wait for the timeline to empty or for
 * a frame, so queued steps have played before later stages read the scene.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleLoad : Task, ITaskInstant
    {
        public TaskBattleLoad()
        {
        }
        
        public override IEnumerator Execute()
        {
            // Battle data and turn state are restored before any other stage runs.
            BattleManager.battleData = SaveManager.Get().dataBattle.state.battleData;
            
            BattleManager.TurnManager.SetNbTurn(SaveManager.Get().dataBattle.state.nbTurn);
            BattleManager.TurnManager.SetTurnEntities(SaveManager.Get().dataBattle.state.turnEntities);
            BattleManager.TurnManager.SetTurnEntity(SaveManager.Get().dataBattle.state.currentTurnEntity);
            
            foreach (ObjectiveBattleData data in SaveManager.Get().dataBattle.state.dataObjectives)
            {
                // Saved objective data is matched by GUID. Entries with no matching objective in
                // the room template are dropped.
                ObjectiveBattle objective = BattleManager.room.template.data.GetObjective(data.battleObjectiveGuid);
                if (objective != null) objective.Data = data;
            }

            foreach (var nodeGuid in SaveManager.Get().dataBattle.nodes.despawnedNodesGuid)
            {
                // A GUID that the room's unique object manager no longer knows is skipped.
                // Otherwise the despawn action is applied and a destroy step is appended.
                var go = BattleManager.room.uniqueObjectManager.GetData(nodeGuid);
                if (go == null) continue;
                
                AddAction(new ActionNodeDespawn(go.GetComponent<Node>()));
                AppendStep(new StepGameObjectDestroy(go));
            }
            
            yield return Execute1();
        }

        private IEnumerator Execute1()
        {
            yield return Execute(new TaskBattleInitialize());
            
            // Only the Mechanicus playables that are in battle and alive are shown once
            // initialisation has run.
            foreach (INodePlayable nodeMechanicusPlayable in DungeonManager.GetMechanicusPlayableInBattleNotDead())
            {
                AppendStep(new StepGameObjectShow(nodeMechanicusPlayable.Get().gameObject));
            }
            
            yield return WaitUntilTimelineEmpty.Default;
            yield return new CustomWaitForNextFrame();
            yield return Execute2();
        }

        private IEnumerator Execute2()
        {
            // One counter gives each injected or spawned node its own character step layer across
            // both loops. For example, three battle nodes use indices 0 to 2, and the first
            // dynamic entity uses index 3.
            var index = 0;
            foreach (SavedNode node in SaveManager.Get().dataBattle.nodes.battleNodes)
            {
                GameObject go = BattleManager.room.uniqueObjectManager.GetData(node.guid);
                // Saved nodes whose object is gone or has no ISaveable are skipped and do not
                // advance the index.
                if (go == null) continue;

                var saveableObject = go.GetComponent<ISaveable>();
                if (saveableObject == null) continue;

                yield return Execute(new TaskInjectNodeData(saveableObject, node)
                    .SetStepLayer(TimelineConfig.GetCharacterLayer(index)));

                index++;
            }

            foreach (SavedNode node in SaveManager.Get().dataBattle.nodes.dynamicEntityNodes)
            {
                IEntity entity = node.savedEntity.GetEntity<IEntity>();
                
                // Dynamic entities are spawned at (10000, 10000, 10000) and the saved node data is
                // injected into the spawn task.
                yield return Execute(new TaskEntitySpawnFactory(entity, Vector3.one * 10000)
                    .InjectData(node)
                    .SetStepLayer(TimelineConfig.GetCharacterLayer(index)));

                index++;
            }
            
            yield return Execute3();
        }

        private IEnumerator Execute3()
        {
            // The turn manager loads only after all saved nodes are injected or spawned.
            BattleManager.TurnManager.Load();
            
            yield return WaitUntilTimelineEmpty.Default;

            // Every servoskull is hidden first. Then only those of living in-battle playables are
            // shown again; the show steps are appended after the hides.
            foreach (INodePlayable nodeMechanicusPlayable in DungeonManager.GetAllMechanicusPlayable())
            {
                foreach (NodeServoskull nodeServoskull in SearchINodeSkillableFactory.GetServoskulls(nodeMechanicusPlayable))
                {
                    if (nodeServoskull == null) continue;
                    AppendStep(new StepGameObjectHide(nodeServoskull.gameObject));
                }
            }
            
            foreach (INodePlayable nodeMechanicusPlayable in DungeonManager.GetMechanicusPlayableInBattleNotDead())
            {
                foreach (NodeServoskull nodeServoskull in SearchINodeSkillableFactory.GetServoskulls(nodeMechanicusPlayable))
                {
                    if (nodeServoskull == null) continue;
                    AppendStep(new StepGameObjectShow(nodeServoskull.gameObject));
                }
            }
            
            yield return WaitUntilTimelineEmpty.Default;
            yield return new CustomWaitForNextFrame();
            yield return Execute4();
        }

        private IEnumerator Execute4()
        {
            yield return Execute(new TaskBattleSetRoom(BattleManager.room));

            var index = 0;
            // The index advances only for nodes that return a load task, so the layers stay
            // consecutive.
            foreach (INodeSaveable nodeSaveable in SearchINodeSaveableFactory.GetAll())
            {
                ITaskLoadData taskLoadData = nodeSaveable.GetLoadTask();
                if (taskLoadData != null) 
                {
                    yield return Execute(taskLoadData
                        .AddParam(BlackboxConfig.PARAMS.STEP_LAYER, TimelineConfig.GetCharacterLayer(index)));
                    index++;
                }
            }
            
            yield return WaitUntilTimelineEmpty.Default;
            // The grid scan and InitGrids sit between the two load passes, so post-scan load tasks
            // run on initialised grids.
            yield return Execute(new TaskGridManagerScan(BattleManager.GridManager));
            BattleManager.GridManager.InitGrids();
            
            yield return new CustomWaitForNextFrame();
            yield return Execute5();
        }

        private IEnumerator Execute5()
        {
            var index = 0;
            foreach (INodeSaveable nodeSaveable in SearchINodeSaveableFactory.GetAll())
            {
                if (nodeSaveable == null) continue;
                
                ITaskLoadData taskLoadData = nodeSaveable.GetLoadTaskPostAScan();
                if (taskLoadData != null) 
                {
                    yield return Execute(taskLoadData
                        .AddParam(BlackboxConfig.PARAMS.STEP_LAYER, TimelineConfig.GetCharacterLayer(index)));
                    index++;
                }
            }
            
            foreach (INodeSaveable nodeSaveable in SearchINodeSaveableFactory.GetAll())
            {
                if (nodeSaveable is INodeSkillable nodeSkillable)
                {
                    // Skills are null-checked at every level, and DidLoad runs only after all
                    // post-scan load tasks.
                    if (nodeSkillable.GetSkills() == null || nodeSkillable.GetSkills().GetAllSkills() == null) continue;

                    foreach (ISkill skill in nodeSkillable.GetSkills().GetAllSkills())
                    {
                        if (skill == null) continue;
                        skill.DidLoad();
                    }
                }
            }
            
            yield return Execute6();
        }

        private IEnumerator Execute6()
        {
            foreach (var nodeBuffable in SearchINodeBuffableFactory.GetAllActive())
            {
                // Each active buffable's display is rebuilt by removing all buffs and then
                // re-adding each buff from its list.
                AppendStep(new StepINodeBuffableRemoveAll(nodeBuffable));

                foreach (var buff in nodeBuffable.GetBuffs().Gets())
                {
                    AppendStep(new StepINodeBuffableAdd(nodeBuffable, buff));
                }
            }

            foreach (IAreaTrigger areaTrigger in SearchIAreaTriggerFactory.GetAll())
            {
                yield return Execute(new TaskIAreaTriggerInit(areaTrigger));
            }
            
            yield return Execute(new TaskUnitsLookAtClosestEnemies());
            yield return Execute(new TaskCanticleInitialize());

            yield return Execute7();
        }

        private IEnumerator Execute7()
        {
            ITaskTriggerable afterInitialization = BattleManager.room.taskAfterInitialization;
            if (afterInitialization != null)
            {
                // Each room hook is reset before it executes. The after-initialisation hook runs
                // before the after-loading hook, and the objective's load task runs last.
                afterInitialization.Reset();
                yield return Execute(afterInitialization);
            }
            
            ITaskTriggerable afterLoading = BattleManager.room.taskAfterLoading;
            if (afterLoading != null)
            {
                afterLoading.Reset();
                yield return Execute(afterLoading);
            }
            
            ObjectiveBattle objective = BattleManager.GetObjective();
            if (objective != null)
            {
                ITask task = objective.GetTaskLoad();
                if (task != null)
                {
                    yield return Execute(task);
                }
            }
            
            yield return Execute8();
        }

        private IEnumerator Execute8()
        {
            AddAction(new ActionBattleShow());
            
            AppendStep(new StepUICharactersSet(DungeonManager.GetMechanicusPlayableInBattleNotDead()));
            
            yield return Execute(new TaskBattleObjectivesRefresh());

            // The loading screen is hidden and the battle-start post effect is played before
            // waiting for the timeline.
            AppendStep(new StepUILoadingHide(2));
            AppendStep(new StepUIPostFXMatrix(ZenveVik.AssetLibrary.AssetLibrary.Get<UIDungeonLibrary>().matPostFXBattleStart, 2, true));
            yield return WaitUntilTimelineEmpty.Default;
            yield return Execute9();
        }

        private IEnumerator Execute9()
        {
            // Battle music starts only when FmodConfig reports none. The track depends on the room
            // data, the presence of a Necron lord and the difficulty.
            if (!ZenveVik.Utils.Fmod.FmodConfig.HasBattleMusic())
            {
                var musicFmodEventInstance = ZenveVik.AssetLibrary.AssetLibrary.Get<SoundLibrary>().GetBattleMusic(BattleManager.room.roomData, SearchINodeDestroyableFactory.HasNecronLord(), DungeonManager.GetDifficulty());
                AppendStep(new StepFmodEventInstanceStartBattleMusic(musicFmodEventInstance, 2));
            }
            
            foreach (var nodePlayable in DungeonManager.GetMechanicusPlayableInBattleNotDead())
            {
                yield return Execute(new TaskNodeRefreshState(nodePlayable.Get(), true));
            }
            
            yield return new CustomWaitForNextFrame();
            
            AppendStep(new StepUITurnEntitiesRefresh());

            // When the saved state has no current turn entity, deployment is launched instead of
            // resuming a turn.
            if (BattleManager.TurnManager.GetCurrentTurnEntity() == null)
            {
                yield return Execute(new TaskBattleLaunchDeploy());
                yield break;
            }
            
            AppendStep(new StepUITurnEntitiesShow());
            yield return Execute(new TaskBattleTurnEntityExecuteCurrent());
        }
    }
}
