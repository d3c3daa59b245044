using DG.Tweening;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.HUD;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// One techpriest on the results screen: portrait, name, life left and the blackstone lost for
    /// the missing life. Populate fills it hidden; Show reveals it.
    /// </summary>
    public class UIArkMechEndMissionTechpriestItem : MonoBehaviour
    {
        public Image portrait;
        public TextMeshProUGUI txtName;
        public HUDEntityLife hudEntityLife;
        public GameObject deadContainer;
        public RectTransform container;
        public UIArkMechCostHandler costHandler;

        private int reward;

        public void Populate(TechpriestData techpriestData, Deployment.TechpriestDataResult result)
        {
            int lifeMax = (int)techpriestData.attributes.GetValue<AttributeHPMax>();
            // Same value the deployment adds to the resources for this techpriest.
            reward = GameplayConfig.GetTechpriestLifeBlackstoneMalus(lifeMax, techpriestData.GetLife());

            portrait.sprite = techpriestData.GetInfo().avatarEnabled;
            portrait.material = techpriestData.GetInfo().matAvatar;
            if (txtName != null)
            {
                txtName.text = techpriestData.GetName();
            }

            bool dead = result != null && result.dead;
            int life = result != null ? result.currentLife : techpriestData.GetLife();
            if (hudEntityLife != null)
            {
                hudEntityLife.Reveal();
                hudEntityLife.SetHealth(Mathf.Max(0, life), lifeMax, false);
            }
            if (deadContainer != null)
            {
                deadContainer.SetActive(dead);
            }
            portrait.color = dead ? new Color(0.3f, 0.3f, 0.3f, 1f) : Color.white;

            container.gameObject.SetActive(false);
            costHandler.gameObject.SetActive(false);
        }

        public void Show()
        {
            container.gameObject.SetActive(true);
            container.DOKill();
            container.localScale = Vector3.one * 1.25f;
            container.DOScale(1f, 0.25f);
            FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/UI_MissionRewards/M_UI_MissionR_Apparition_PortraitNecron");

            // No loss for a techpriest back at full life, so the amount stays hidden.
            costHandler.gameObject.SetActive(reward != 0);
            if (reward != 0)
            {
                costHandler.Initialize(reward, false, true, false, true, "event:/UI/UI_MissionRewards/M_UI_MissionR_Blackstone_Increment");
            }
        }
    }
}
