/*
 * Popup for unlocking a troop from the tech tree. Show keeps the clicked troop node, shows the
 * container, enables buying only if CanUnlock passes, and fills the info panel from an EntityData
 * built from the blueprint's troop. A buy plays a sound and marks the blueprint unlocked in the
 * ark team save. A coroutine then disables the button, waits one second, raises onTroopBought and
 * hides the popup. The shop window hooks onTroopBought up to each troop node's Refresh.
 */
using System;
using System.Collections;
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI {
    public class UIArkMechShopTroopPopup : MonoBehaviour, IUIElement {
        public GameObject containerGameObject;
        
        public Text textCostBlackstone;
        public UIButtonGreen buttonBuy;

        /// <summary>
        /// Set by Show. CanUnlock and Buy both read it, so Show has to come first.
        /// </summary>
        private UIArkMechTechTreeTroop troop;

        public Action onTroopBought;

        public UIArkMechTroopInfo info;
        
        [SerializeField, Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef]
        private string buttonBuyEvent;

        void Start () {

        }

        public void Initialize() {
            Hide();
        }

        public void Hide() {
            containerGameObject.SetActive(false);
        }

        public void Show(UIArkMechTechTreeTroop troop) {
            this.troop = troop;
            containerGameObject.gameObject.SetActive(true);
            buttonBuy.Enable(CanUnlock());
            
            EntityControllableDataBase troopData = troop.troopBlueprint.troop;
            // With no troop data, the info panel keeps whatever it showed last.
            if (troopData != null) {
                EntityData entityData = EntityData.Create(troopData);
                info.Populate(entityData);
            }
        }

        /// <summary>
        /// Both gates must pass: a blueprint already unlocked can't be bought again, and the team
        /// must allow the blueprint's tier.
        /// </summary>
        public bool CanUnlock() {
            SaveDataArkMechanicusTeam team = SaveManager.Get().dataArk.team;
            if (team.IsTroopUnlocked(troop.troopBlueprint)) {
                return false;
            }

            if (!team.IsTroopTierUnlockable(troop.troopBlueprint)) {
                return false;
            }
            
            return true;
        }

        private void Buy() {
            SaveManager.Get().dataArk.team.UnlockedTroop(troop.troopBlueprint);
        }

        public void OnClickBtnBuy() {
            gameObject.SafePlayOneShot(buttonBuyEvent);
            // The unlock is written synchronously, before the delayed coroutine, so it does not
            // depend on the coroutine finishing.
            Buy();
            StartCoroutine(CompleteBuy());
        }

        private IEnumerator CompleteBuy() {
            buttonBuy.Enable(false);
            // This one-second wait is longer than the ship popup's 0.1 s before listeners are
            // told.
            yield return new WaitForSeconds(1.0f);
            if (onTroopBought != null) {
                onTroopBought();
            }
            Hide();
        }

        public void OnClickBtnCancel() {
            Hide();
        }
        
    }
}
