/*
 * Binds a team slot to one saved techpriest by index. Init stores the index and data and activates
 * the slot. Clean hides that techpriest's model and resets the slot to empty, with no data and
 * index -1. HasTechpriest reports whether data is bound.
 */
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    public class ArkMechTeamSlot : MonoBehaviour
    {
        private TechpriestData techpriestData;
        public int TechpriestIndex => techpriestIndex;
        /// <summary>
        /// -1 marks a slot with no techpriest bound.
        /// </summary>
        private int techpriestIndex = -1;
        public bool HasTechpriest => techpriestData != null;

        private void Start()
        {
        }

        public void Init(int index)
        {
            techpriestIndex = index;
            techpriestData = SaveManager.Get().dataArk.team.techpriestsData[index];

            gameObject.SetActive(true);
        }

        public void Clean()
        {
            if (techpriestData != null && techpriestData.GetModel() != null)
            {
                techpriestData.GetModel().gameObject.SetActive(false);
            }

            techpriestData = null;
            techpriestIndex = -1;
        }

        public TechpriestData GetTechpriestData()
        {
            return techpriestData;
        }
    }
}
