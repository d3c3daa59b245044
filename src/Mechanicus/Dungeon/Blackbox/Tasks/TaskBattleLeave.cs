/*
 * Returns play from the battle room to exploration. It clears the camera, queues a post-FX fade
 * and the loading screen, hides the battle, deactivates room items, moves each playable Mechanicus
 * node into the Exploration scene, cleans the battle manager and resets the Heretek DLC template,
 * start position and kill targets. Once the timeline drains, it unloads the room's scene and
 * reactivates Exploration, unless the mission is a Heretek DLC one. It then clears the current
 * room and saved battle data, fades back in and starts the Heretek or exploration follow-up task
 * with the battle data.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using ZenveVik.Utils.YieldInstruction;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Mechanicus.Dungeon.Timelines.TimelineConfig;

// ReSharper disable once CheckNamespace

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleLeave : Task
    {
        public override IEnumerator Execute()
        {
            BlackboxManager.SetCamera(null);

            AppendStep(new StepUIPostFXMatrix(ZenveVik.AssetLibrary.AssetLibrary
                .Get<UIDungeonLibrary>().matPostFXBattleStart, 2, false));

            AppendStep(new StepUILoadingShow());

            AddAction(new ActionBattleHide());

            foreach (var comp in BattleManager.go.GetComponentsInChildren<IGroupRoomItemSearchable>())
            {
                comp.Deactivate();
            }

            foreach (var comp in SearchIRoomItemFactory.GetAll())
            {
                comp.Deactivate();
            }

            foreach (var nodePlayable in DungeonManager.GetAllMechanicusPlayable())
            {
                AddAction(new ActionINodeControllableSetActive(nodePlayable, false));
                // Unparenting comes first because SceneManager.MoveGameObjectToScene only moves
                // root objects; a node left under the battle hierarchy could not be moved and
                // would be unloaded with the battle scene.
                nodePlayable.Get().gameObject.transform.SetParent(null);
                SceneManager.MoveGameObjectToScene(nodePlayable.Get().gameObject, SceneManager.GetSceneByName("Exploration"));
            }

            BattleManager.Clean();

            DungeonManager.GetMechanicus().data.dlcHeretekTemplate = RoomTemplateData.TEMPLATE.TEMPLATE_1;
            DungeonManager.GetMechanicus().data.dlcHeretekStartPosition = AreaSpawnDataMb.START_POSITION.START_POSITION_1;
            DungeonManager.GetMechanicus().data.ClearTargetsToKill();

            yield return new CustomWaitForNextFrame();

            AppendStep(new StepCameraBounds(BattleManager.engine3D.containerCamera));

            yield return WaitUntilTimelineEmpty.Default;

            if (!DungeonManager.mission.IsMissionDlcHeretek())
            {
                yield return SceneManager.UnloadSceneAsync(BattleManager.room.gameObject.scene);
                SceneManager.SetActiveScene(SceneManager.GetSceneByName("Exploration"));
            }

            Apply(new GameEffectSetRoom(null));
            SaveManager.Get().dataBattle = null;

            AppendStep(new StepWait(1.5f));

            AddAction(new ActionExploShow(false, Vector2.zero));

            AppendStep(new StepUILoadingHide());

            AppendStep(new StepUIPostFXMatrix(ZenveVik.AssetLibrary.AssetLibrary
                .Get<UIDungeonLibrary>().matPostFXBattleStart, 2, true, true));

            if (DungeonManager.mission.IsMissionDlcHeretek())
            {
                // Both follow-up tasks receive BattleManager.battleData as it stands after
                // BattleManager.Clean() ran, so anything Clean resets reaches these tasks.
                BlackboxManager.StartCleanTask(new TaskDlcHeretekStartFromBattle(BattleManager.battleData));
            }
            else
            {
                BlackboxManager.StartCleanTask(new TaskExploStartFromBattle(BattleManager.battleData));                
            }
        }
    }
}
