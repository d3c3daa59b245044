/*
 * Writes the running battle into a SaveState. After clearing the SaveManager's battle data, it
 * fills a default SaveDataBattle only when in battle with a non-null save. That data holds turn
 * state, battle data, objective data and the GUIDs of despawned nodes. Each saveable in the room's
 * scene, inactive ones included, is then saved. Skipped are Mechanicus playables, controllables
 * for which HasLord is true, and nodes absent from Search.Nodes. Saveables known to the room's
 * unique object manager go to battleNodes, and the rest go to dynamicEntityNodes. TaskBattleLoad
 * reads both lists back.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Config;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public static class TaskBattleSave
    {
        public static void Save(SaveState save)
        {
            // The manager's battle data is cleared before the early returns, so it is null even
            // when nothing is saved.
            SaveManager.Get().dataBattle = null;

            if (!BattleManager.InBattle()) return;
            if (save == null) return;
            
            save.dataBattle = SaveDataBattle.GetDefault();
        
            save.dataBattle.state.nbTurn = BattleManager.TurnManager.GetTurnNumber();
            save.dataBattle.state.turnEntities = BattleManager.TurnManager.GetTurnEntities();
            save.dataBattle.state.currentTurnEntity = BattleManager.TurnManager.GetCurrentTurnEntity();
        
            save.dataBattle.state.battleData = BattleManager.battleData;

            save.dataBattle.state.dataObjectives = new List<ObjectiveBattleData>();
            // One entry is added per template objective; the loader matches them back by GUID.
            foreach (ObjectiveBattle objective in BattleManager.room.template.data.objectives)
            {
                save.dataBattle.state.dataObjectives.Add(objective.Data);
            }

            save.dataBattle.nodes.despawnedNodesGuid = BattleManager.despawnedNodesGuid;

             var scene = BattleManager.room.gameObject.scene;
             foreach (var rootGameObject in scene.GetRootGameObjects())
             {
                // Passing true includes components on inactive objects.
                foreach (var saveable in rootGameObject.GetComponentsInChildren<ISaveable>(true))
                {
                    if (!saveable.IsSaveable()) continue;

                    MonoBehaviour monoBehaviour = saveable as MonoBehaviour;
                    // Saveables that are not MonoBehaviours are skipped, since the lookups below
                    // need their GameObject.
                    if (monoBehaviour == null) continue;

                    INodePlayable nodePlayable = monoBehaviour.GetComponent<INodePlayable>();
                    if (nodePlayable != null && DungeonManager.GetAllMechanicusPlayable().Contains(nodePlayable)) // Step by considering that the mechanicus doesnt need to be saved
                    {
                        continue;
                    }
                    
                    INodeControllable nodeControllable = monoBehaviour.GetComponent<INodeControllable>();
                    if (nodeControllable != null && SearchNodeThroneConstraints.HasLord(nodeControllable.Get().UniqueId.GetGuid()))
                    {
                        continue;
                    }
                    
                    INode node = monoBehaviour.GetComponent<INode>();
                    // A node whose object is in the scene but not in Search.Nodes is not saved.
                    if (node != null && node.Get() != null)
                    {
                        if (!Search.Nodes.GetAll().Contains(node.Get()))
                        {
                            continue;
                        }
                    }
            
                    // Node data is saved before the GUID check, so this also runs for saveables
                    // that end up in neither list.
                    TaskSaveNodeData.Save(saveable);
            
                    var battleGuid = BattleManager.room.uniqueObjectManager.GetGuid(monoBehaviour.gameObject);
                    // Guid.Empty means the unique object manager does not know this object. It is
                    // then stored as a dynamic entity only if it has an INodeSaveable with an
                    // entity and the node has a unique id.
                    if (battleGuid != System.Guid.Empty)
                    {
                        save.dataBattle.nodes.battleNodes.Add(SavedNode.Get(battleGuid, saveable));
                    }
                    else
                    {
                        INodeSaveable nodeSaveable = monoBehaviour.GetComponent<INodeSaveable>();
                        if (nodeSaveable != null && node != null && nodeSaveable.GetEntity() != null && node.Get().UniqueId != null) // If doesnt have batle Guid, we consider it as dynamic node. For example chest/container
                        {
                            save.dataBattle.nodes.dynamicEntityNodes.Add(SavedNode.Get(node.Get().UniqueId.GetGuid(), nodeSaveable.GetEntity(), saveable));
                        }
                    }
                }
             }
        }
    }
}
