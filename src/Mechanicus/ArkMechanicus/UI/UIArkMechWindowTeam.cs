/*
 * Team window of the ark hub, driven through IArkMechWindow. Select sets the cohort game context
 * and clears the controller selection. It also binds each team slot to its saved techpriest.
 * Finally it hooks static rollover callbacks on the troop and techpriest slot buttons, so hovering
 * opens an info panel and leaving closes it. Leave resets the contexts and clears the troop
 * callbacks.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechWindowTeam : MonoBehaviour, IArkMechWindow
    {
        public GameObject          prefabHUDName;
        public GameObject             prefabHUDLife;
        public UIArkMechTroopInfo  troopInfo;
        public UIPanel troopInfoPanel;
        
        public UIArkMechEntityInfo techpriestInfo;
        public UIPanel             techpriestPanel;

        /// <summary>
        /// Slots are filled in list order, so list position i shows techpriestsData[i].
        /// </summary>
        public List<UIArkMechTeamInfos> teamInfos = new List<UIArkMechTeamInfos>();

        /// <summary>
        /// Stops at whichever runs out first. With 5 slots and 3 saved techpriests, only the first
        /// 3 slots are initialized and the rest are left untouched.
        /// </summary>
        private void RefreshTeamInfos()
        {
            int index = 0;

            foreach (var infos in teamInfos)
            {
                if (index >= SaveManager.Get().dataArk.team.techpriestsData.Count) break;

                infos.Init(index);
                
                index++;
            }
        }

        void IArkMechWindow.Init()
        {
        }

        bool IArkMechWindow.IsEnable()
        {
            return gameObject.activeInHierarchy;
        }

        void IArkMechWindow.BeforeOpen()
        {
        }

        void IArkMechWindow.Select()
        {
            GameContextSystem.SetContext(GameContext<GameContextArkCohort>.Instance);
            ControllerManager.SetSelectedObject(null);
            
            RefreshTeamInfos();
            
            // These are static fields, so the assignment applies to every slot button of that type
            // and replaces any handler set earlier.
            HUDArkMechTeamTroopSlotButton.OnEnter = OnRollOverTroop;
            HUDArkMechTeamTroopSlotButton.OnExit = OnRollOverExitTroop;
            
            HUDArkMechTeamSlotButton.OnEnter = OnRollOverTechpriest;
            HUDArkMechTeamSlotButton.OnExit = OnRollOverExitTechpriest;
        }

        void IArkMechWindow.Leave()
        {
            GameContextSystem.ResetContexts();
            
            HUDArkMechTeamTroopSlotButton.OnEnter = null;
            HUDArkMechTeamTroopSlotButton.OnExit = null;
        }
        
        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public IArkMechSector GetSector()
        {
            return ArkMechanicusManager.GetSector<ArkMechSectorTeam>();
        }

        private void OnRollOverTroop(EntityData troop)
        {
            troopInfoPanel.Open();
            troopInfo.Populate(troop);
        }
        
        private void OnRollOverTechpriest(EntityData entity)
        {
            techpriestPanel.Open();
            techpriestInfo.Populate(entity);
        }

        private void OnRollOverExitTroop()
        {
            troopInfoPanel.Close();
        }
        
        private void OnRollOverExitTechpriest()
        {
            techpriestPanel.Close();
        }
    }
}
