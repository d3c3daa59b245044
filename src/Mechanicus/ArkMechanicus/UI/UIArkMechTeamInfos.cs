/*
 * Binds one team slot to the saved techpriest at a given index and shows that techpriest's first
 * and last name in a name HUD above it.
 */
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechTeamInfos : MonoBehaviour
    {
        private TechpriestData techpriestData;

        private GameObject hudLife;
        private GameObject hudName;
        
        private GameObject healButton;

        public bool HasTechpriest => techpriestData != null;
        
        public void Init(int index)
        {
            // The index must be inside techpriestsData; RefreshTeamInfos stops at its Count.
            techpriestData = SaveManager.Get().dataArk.team.techpriestsData[index];

            CreateUI();
        }

        private void CreateUI()
        {
            // The name HUD is made from the team window's prefab only once, parented here and
            // placed 32 units up. Later Init calls reuse it and only reset the name.
            if (hudName == null)
            {
                hudName = Instantiate(UIArkMechanicus.GetWindow<UIArkMechWindowTeam>().prefabHUDName);
                hudName.transform.SetParent(transform);
                hudName.transform.localScale = Vector3.one;
                hudName.GetComponent<RectTransform>().localPosition = Vector3.zero + new Vector3(0, 32, 0);
            }

            HUDEntityName script = hudName.GetComponent<HUDEntityName>();
            script.SetName(techpriestData.firstname + " " + techpriestData.lastname);
        }
    }
}
