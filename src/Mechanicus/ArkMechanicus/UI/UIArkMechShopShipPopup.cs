/*
 * Popup that shows a ship skill's description and lets the player buy it. Show stores the clicked
 * skill button and shows the container. A buy click plays a sound and adds the skill to the ark
 * save's tech data. A coroutine then disables the button, waits 0.1 s, raises onSkillBought and
 * hides the popup. Show must run before a buy, because Buy reads the stored button.
 */
using System;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI {
    public class UIArkMechShopShipPopup : MonoBehaviour, IUIElement  {

        public GameObject containerGameObject;
        
        public Text textCostBlackstone;
        public UIButtonGreen buttonBuy;
        public Text description;

        /// <summary>
        /// Set by Show and null until then.
        /// </summary>
        private UIArkMechShopShipSkillButton shipSkillButton;

        public Action onSkillBought;
        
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

        public void Show(UIArkMechShopShipSkillButton shipSkillButton) {
            this.shipSkillButton = shipSkillButton;
            containerGameObject.gameObject.SetActive(true);
            // CanUnlock returns true in every case, so the buy button is enabled whenever the
            // popup opens.
            buttonBuy.Enable(CanUnlock());

            description.text = shipSkillButton.shipSkill.GetDescription();
        }

        public bool CanUnlock() {
            return true;
        }

        private void Buy() {
            SaveManager.Get().dataArk.tech.AddShipSkill(shipSkillButton.shipSkill);
        }

        public void OnClickBtnBuy() {
            // The FMOD event picked in the inspector plays before the save is changed.
            gameObject.SafePlayOneShot(buttonBuyEvent);
            Buy();
            
            StartCoroutine(CompleteBuy());
        }

        private System.Collections.IEnumerator CompleteBuy() {
            buttonBuy.Enable(false);
            yield return new WaitForSeconds(0.1f);
            // Listeners run only after the delay, by which point the save already holds the skill.
            if (onSkillBought != null) {
                onSkillBought();
            }
            Hide();
        }

        public void OnClickBtnCancel() {
            Hide();
        }
        
    }
}
