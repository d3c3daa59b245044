/*
 * Shows a purchase popup for one blueprint. Show takes the blueprint from the clicked UIBlueprint
 * entry and copies it into a local preview. It also fills in the equipment details and cost, and
 * enables the buy button only when CanUnlock passes. Clicking buy plays a sound, unlocks the
 * blueprint through MechanicusLibrary, takes its cost from ResourceDataOwned and refreshes the
 * source entry. The popup then hides after one second. Buy reads the blueprint and entry stored by
 * the last Show, so Show must come before any purchase.
 */
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.UI;
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.AssetLibrary;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechShopBlueprintPopup : MonoBehaviour, IUIElement
    {
        /// <summary>
        /// The list entry that opened the popup, refreshed after a purchase so the list reflects
        /// the unlock.
        /// </summary>
        private UIBlueprint uiBlueprintRef;

        public GameObject containerGameObject;
        public UIEquipmentInfos equipmentInfos;
        public UIBlueprint uiBlueprint;
        public Text textCostBlackstone;

        private Blueprint blueprint;

        public UIButtonGreen buttonBuy;
        
        [SerializeField][DrawWithUnity][FMODUnity.EventRef] private string buttonBuyEvent;

        private void Start()
        {
        }

        public void Initialize()
        {
            Hide();
        }

        public void Hide()
        {
            containerGameObject.SetActive(false);
        }

        public void Show(UIBlueprint uiBlueprintRef)
        {
            this.uiBlueprintRef = uiBlueprintRef;
            
            containerGameObject.gameObject.SetActive(true);
            
            uiBlueprint.Initialize(uiBlueprintRef.Blueprint);
            uiBlueprint.silent = true;
            
            blueprint = uiBlueprintRef.Blueprint;

            // With no panel assigned, one is built from the UILibrary prefab on the first Show and
            // reused on later calls.
            if (equipmentInfos == null)
            {
                equipmentInfos = Instantiate(AssetLibrary.Get<UILibrary>().prEquipmentInfos);
                equipmentInfos.Init(transform);
            }

            equipmentInfos.Show(blueprint.GetEquipment(), cost: blueprint.cost, hideTrad: false);
            textCostBlackstone.text = blueprint.cost.ToString();
            
            buttonBuy.Enable(CanUnlock(blueprint));
        }

        /// <summary>
        /// Returns false if the blueprint is already unlocked, if it has a prerequisite that is
        /// still locked, or if owned resource is below the cost. For example, a cost of 50 with 40
        /// owned gives false, and with 50 owned gives true.
        /// </summary>
        public bool CanUnlock(Blueprint blueprint)
        {
            if (blueprint.IsUnlocked())
                return false;
            if (blueprint.requireBlueprint != null && !blueprint.requireBlueprint.IsUnlocked())
                return false;
            if (ArkMechanicusConfig.ResourceDataOwned < blueprint.cost)
                return false;
            return true;
        }

        /// <summary>
        /// Unlocks first, then deducts the cost, then refreshes the list entry from the stored
        /// reference.
        /// </summary>
        private void Buy()
        {
            AssetLibrary.Get<MechanicusLibrary>().UnlockBlueprint(blueprint);
            ArkMechanicusConfig.ResourceDataOwned -= blueprint.cost;
            
            uiBlueprintRef.Refresh();
        }

        public void OnClickBtnBuy()
        {
            gameObject.SafePlayOneShot(buttonBuyEvent);
            
            Buy();
            StartCoroutine(CompleteBuy());
        }

        /// <summary>
        /// The preview refresh and button disable happen before the one-second wait, so the bought
        /// state is visible until Hide runs.
        /// </summary>
        private IEnumerator CompleteBuy()
        {
            uiBlueprint.Refresh();
            buttonBuy.Enable(false);
            yield return new WaitForSeconds(1.0f);
            Hide();
        }

        public void OnClickBtnCancel()
        {
            Hide();
        }
    }
}
