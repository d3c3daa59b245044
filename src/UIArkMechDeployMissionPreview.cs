/*
 * Fills a mission preview panel from MissionData: a translated title, an uppercase bullet list of
 * objectives, a colour-coded difficulty tag, the sector illustration and up to eight necron
 * entries. Necron lords whose story mission is already done are left out. Each necron entry is
 * bound to the mission-deployment game context.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

public class UIArkMechDeployMissionPreview : UIPanel
{
    public Image imgSector;
    public TextMeshProUGUI title;
    public TextMeshProUGUI objective;
    public TextMeshProUGUI difficulty;
    [SerializeField] private GameObject containerNecron;
    [SerializeField] private UIArkMechMissionDetailNecronItem prefabNecron;

    public void Populate(MissionData missionData)
    {
        title.text = I2LocalizationManager.TranslateAndFormat(missionData.mission.missionName);
        // The objective text is rebuilt from empty on every call, with one "- NAME" line per
        // objective.
        objective.text = string.Empty;
        foreach (var objectiv in missionData.mission.GetObjectives())
        {
            objective.text += "- " + objectiv.GetName().ToUpper() + "\n";
        }

        {
            var diff = missionData.mission.GetDifficulty();
            difficulty.text = "[ " + diff + " ]";
            // Difficulty is compared in enum order against DEFAULT: equal shows yellow, lower
            // green and higher red.
            if (diff == BattleManager.DIFFICULTY.DEFAULT)
            {
                difficulty.color = Color.yellow;
            }
            else if (diff < BattleManager.DIFFICULTY.DEFAULT)
            {
                difficulty.color = Color.green;
            }
            else if (diff > BattleManager.DIFFICULTY.DEFAULT)
            {
                difficulty.color = Color.red;
            }

            imgSector.sprite = AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(missionData.mission.tileset).sectorIllustration;
            // SetNativeSize resizes the image to the sprite's own pixel size, so sector
            // illustrations keep their proportions.
            imgSector.SetNativeSize();
            foreach(Transform child in containerNecron.transform)
            {
                // Old entries are destroyed at the end of the frame, while the new ones below are
                // added to the same container at once.
                Destroy(child.gameObject);
            }

            int i = 0;
            foreach (var entityDatas in missionData.mission.GetAvailableNecronTypes())
            {
                // Each lord is skipped by checking its matching story mission from the
                // StoryLibrary.
                if (entityDatas == EntityDataBase.TYPE.NECRON_LORD_AGROLEKH && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordAgrolekhMission))
                    continue;
                if (entityDatas == EntityDataBase.TYPE.NECRON_LORD_EKROPIS && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordEkropisMission))
                    continue;
                if (entityDatas == EntityDataBase.TYPE.NECRON_LORD_UBJAO && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordUbjaoMission))
                    continue;
                if (entityDatas == EntityDataBase.TYPE.NECRON_LORD_MHELOB && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordMhelobMission))
                    continue;
                if (entityDatas == EntityDataBase.TYPE.NECRON_LORD_NEFTUSK && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordNeftuskMission))
                    continue;

                EntityControllableDataBase entity = AssetLibrary.Get<MechanicusLibrary>().necronsConfig.GetConfig(entityDatas);
                // Types without a necron config produce no entry and do not count toward the
                // limit.
                if (entity == null) continue;
                UIArkMechMissionDetailNecronItem necron = Instantiate(prefabNecron, containerNecron.transform);
                necron.Populate(entity, entityDatas);
                necron.SetGameContext(GameContext<GameContextArkMissionDeployment>.Instance);
                necron.RemoveControllerHelperNavigateAction();
                i++;
                // i counts only created entries, so the list stops at eight shown necrons even if
                // more types remain.
                if (i == 8) break;
            }

        }
    }
}
