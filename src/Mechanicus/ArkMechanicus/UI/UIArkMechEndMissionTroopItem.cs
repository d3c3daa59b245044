/*
 * Populate works out the refund and sets portrait, life bar and dead marker, then hides the
 * container and the amount; Show is called later to reveal them. The reward is kept between the
 * two calls. Show pops the container from 1.25 scale down to 1 over 0.25 seconds, plays the
 * appearance sound and starts the counted refund.
 */
using DG.Tweening;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.HUD;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// One troop unit on the results screen: portrait, life left and the blackstone refunded for
    /// it, none once it is dead. Populate fills it hidden; Show reveals it.
    /// </summary>
    public class UIArkMechEndMissionTroopItem : MonoBehaviour
    {
        public Image portrait;
        public TextMeshProUGUI txtName;
        public HUDEntityLife hudEntityLife;
        public GameObject deadContainer;
        public RectTransform container;
        public UIArkMechCostHandler costHandler;

        private int reward;

        public void Populate(EntityData entityData, int life)
        {
            // Max life is the raw health maximum of the unit's base data.
            int lifeMax = entityData.baseData.life.GetRawMax(EntityLife.TYPE.HEALTH);
            // Same value the deployment adds to the resources for this unit.
            reward = GameplayConfig.GetTroopLifeBlackstoneBonus(life, lifeMax, entityData.baseData.GetMissionDeploymentCost());

            portrait.sprite = entityData.baseData.sprAvatar;
            portrait.material = entityData.baseData.matAvatar;
            if (txtName != null)
            {
                txtName.text = entityData.GetName();
            }

            // Zero or negative life marks the unit dead, and the bar shows a negative life as 0.
            bool dead = life <= 0;
            if (hudEntityLife != null)
            {
                hudEntityLife.Reveal();
                hudEntityLife.SetHealth(Mathf.Max(0, life), lifeMax, false);
            }
            if (deadContainer != null)
            {
                deadContainer.SetActive(dead);
            }
            // Dead units get a grey portrait tint; living ones are reset to white.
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

            // A zero refund keeps the amount hidden and counts nothing.
            costHandler.gameObject.SetActive(reward != 0);
            if (reward != 0)
            {
                // Not compared with owned blackstone, icon shown, plus sign on, counted up with
                // the increment sound each step; the techpriest item passes the sign off.
                costHandler.Initialize(reward, false, true, true, true, "event:/UI/UI_MissionRewards/M_UI_MissionR_Blackstone_Increment");
            }
        }
    }
}
