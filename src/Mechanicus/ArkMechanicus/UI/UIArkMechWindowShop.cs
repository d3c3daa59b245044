/*
 * Runs the ark tech shop window, which switches between five tabs: weapons, support, troops, ship
 * and canticles. Each Open method offers that tab's tutorial story, closes every panel and tab
 * highlight, turns on its own pair, and shows or hides the sector's equipment preview. Init sets
 * up every blueprint with hover callbacks that preview its equipment on the shop sector, and shows
 * or hides two bonus items by DLC or save state. Select opens the panel on the weapon tab,
 * refreshes the blueprints and buttons, wires them to their popups and switches the game context.
 * Leave resets the contexts and closes the panel.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Platform;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI {
    public class UIArkMechWindowShop : MonoBehaviour, IArkMechWindow {
        public GameObject weaponTech;
        public GameObject supportTech;
        public GameObject troopsTech;
        public GameObject shipTech;
        public GameObject canticles;

        public UIArkMechShopTab tabWeapon;
        public UIArkMechShopTab tabSupport;
        public UIArkMechShopTab tabTroops;
        public UIArkMechShopTab tabShip;
        public UIArkMechShopTab tabCanticles;

        /// <summary>
        /// Select hands controller focus to this object at the end.
        /// </summary>
        public GameObject FirstSelectable;

        public UIArkMechShopCanticles canticlesTree;
        
        public UIArkMechShopTechGlobal window;

        public GameObject arcScourgeItem;

        public GameObject powerAxeXenosDlcBonusItem;

        public void OpenWeapon() {

            // Passes the weapon tutorial's messages along with the matching story entry from the
            // ark save.
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE,
                AssetLibrary.Get<StoryLibrary>().tutoHubTechWeapons.messages,
                SaveManager.Get().dataArk.story.tutoHubTechWeapons);
            
            // CloseAll has to come before enabling the chosen panel, because it switches all five
            // panels off and blurs all five tabs.
            CloseAll();
            weaponTech.SetActive(true);
            tabWeapon.Focus();
            
            ArkMechSectorShop sector = ArkMechanicusManager.GetSector<ArkMechSectorShop>();
            // The weapon, support and troop tabs show the sector preview. The ship and canticle
            // tabs hide it.
            sector.ShowPreview();
        }

        public void OpenSupport() {
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE,
                AssetLibrary.Get<StoryLibrary>().tutoHubTechBackpack.messages,
                SaveManager.Get().dataArk.story.tutoHubTechBackpack);
            
            CloseAll();
            supportTech.SetActive(true);
            tabSupport.Focus();
            
            ArkMechSectorShop sector = ArkMechanicusManager.GetSector<ArkMechSectorShop>();
            sector.ShowPreview();
        }

        public void OpenTroops() {
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE,
                AssetLibrary.Get<StoryLibrary>().tutoHubTechTroops.messages,
                SaveManager.Get().dataArk.story.tutoHubTechTroops);
            
            CloseAll();
            troopsTech.SetActive(true);
            tabTroops.Focus();
            
            ArkMechSectorShop sector = ArkMechanicusManager.GetSector<ArkMechSectorShop>();
            sector.ShowPreview();
        }

        public void OpenShip() {
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE,
                AssetLibrary.Get<StoryLibrary>().tutoHubTechShip.messages,
                SaveManager.Get().dataArk.story.tutoHubTechShip);
            
            CloseAll();
            shipTech.SetActive(true);
            tabShip.Focus();

            ArkMechSectorShop sector = ArkMechanicusManager.GetSector<ArkMechSectorShop>();
            sector.HidePreview();
        }

        public void OpenCanticles() {
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE,
                AssetLibrary.Get<StoryLibrary>().tutoHubTechCanticle.messages,
                SaveManager.Get().dataArk.story.tutoHubTechCanticle);
            
            CloseAll();
            canticles.SetActive(true);
            tabCanticles.Focus();
            // Only the canticle tab rebuilds its content on open, and Refresh recreates the
            // preview card each time.
            canticlesTree.Refresh();

            ArkMechSectorShop sector = ArkMechanicusManager.GetSector<ArkMechSectorShop>();
            sector.HidePreview();
        }

        /// <summary>
        /// Leaves no panel active and no tab highlighted. Every Open method relies on this before
        /// it enables its own panel and tab.
        /// </summary>
        private void CloseAll() {
            weaponTech.SetActive(false);
            supportTech.SetActive(false);
            troopsTech.SetActive(false);
            shipTech.SetActive(false);
            canticles.SetActive(false);

            tabWeapon.Blur();
            tabSupport.Blur();
            tabTroops.Blur();
            tabShip.Blur();
            tabCanticles.Blur();
        }

        void IArkMechWindow.Init() {
            // The true argument includes inactive children, so blueprints on hidden tabs are set
            // up too.
            foreach (UIBlueprint blueprint in GetComponentsInChildren<UIBlueprint>(true)) {
                blueprint.Initialize();
                // Hovering a blueprint previews its equipment on the shop sector. Leaving it
                // resets the preview.
                blueprint.onPointerEnter = PreviewBlueprint;
                blueprint.onPointerExit = UnPreviewBlueprint;
            }

            // The item shows when the DLC is owned or its blueprint is already unlocked in the
            // save. Otherwise every Graphic under it stops drawing, while the GameObject stays
            // active.
            if (Platform.Get().HasDlc(DlcConfig.DLC_OMNISSIAH_EDITION) || (SaveManager.Get().dataArk.tech.IsBlueprintUnlocked(AssetLibrary.Get<MechanicusLibrary>().arcScourgeBlueprint))) {
                foreach (Graphic graphic in arcScourgeItem.GetComponentsInChildren<Graphic>(true)) {
                    graphic.enabled = true;
                }
            } else {
                foreach (Graphic graphic in arcScourgeItem.GetComponentsInChildren<Graphic>(true)) {
                    graphic.enabled = false;
                }
            }

            // The setting must be on in the save, and in addition either the DLC must be owned or
            // the blueprint unlocked. For example, with the setting off the item is hidden even
            // when the DLC is owned.
            if (SaveManager.Get().dataArk.Settings.HeretekDlc && (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK_PLUS) || SaveManager.Get().dataArk.tech.IsBlueprintUnlocked(AssetLibrary.Get<MechanicusLibrary>().powerAxeXenosDlcBonusBlueprint))) {
                foreach (Graphic graphic in powerAxeXenosDlcBonusItem.GetComponentsInChildren<Graphic>(true)) {
                    graphic.enabled = true;
                }
            } else {
                foreach (Graphic graphic in powerAxeXenosDlcBonusItem.GetComponentsInChildren<Graphic>(true)) {
                    graphic.enabled = false;
                }
            }
        }

        bool IArkMechWindow.IsEnable() {
            // activeInHierarchy is false if this object or any parent is inactive.
            return (GetGameObject().activeInHierarchy);
        }

        void IArkMechWindow.BeforeOpen() {
        }

        void IArkMechWindow.Select() {
            // The panel opens first, then the weapon tab is chosen.
            window.Open();
            OpenWeapon();
			
            // These refresh on every Select, so their states follow the save after purchases.
            foreach (UIBlueprint uiBlueprint in GetComponentsInChildren<UIBlueprint>(true)) {
                uiBlueprint.Refresh();
            }
            
            foreach (UIArkMechTechTreeTroop troopButton in GetComponentsInChildren<UIArkMechTechTreeTroop>(true)) {
                troopButton.Refresh();
                // Every troop node opens the same popup, which is found among the children
                // including inactive ones.
                troopButton.onClicked = GetComponentInChildren<UIArkMechShopTroopPopup>(true).Show;
                // Unsubscribing before subscribing keeps one subscription per node, even though
                // Select runs on every open. For example, after three Selects each Refresh is
                // still subscribed once.
                GetComponentInChildren<UIArkMechShopTroopPopup>(true).onTroopBought -= troopButton.Refresh;
                GetComponentInChildren<UIArkMechShopTroopPopup>(true).onTroopBought += troopButton.Refresh;
            }
            
            // Ship skill buttons get the same wiring, through the ship popup and its
            // onSkillBought.
            foreach (UIArkMechShopShipSkillButton shipSkillButton in GetComponentsInChildren<UIArkMechShopShipSkillButton>(true)) {
                shipSkillButton.Refresh();
                shipSkillButton.onClicked = GetComponentInChildren<UIArkMechShopShipPopup>(true).Show;
                GetComponentInChildren<UIArkMechShopShipPopup>(true).onSkillBought -= shipSkillButton.Refresh;
                GetComponentInChildren<UIArkMechShopShipPopup>(true).onSkillBought += shipSkillButton.Refresh;
            }
            // Sets the ark tech context in the main slot, and Leave calls ResetContexts.
            GameContextSystem.SetContext(GameContext<GameContextArkTech>.Instance, GameContextSystem.INDEX.MAIN);
            // Focus is set last, after all refreshing and wiring.
            ControllerManager.SetSelectedObject(FirstSelectable);
        }

        void IArkMechWindow.Leave() {
            GameContextSystem.ResetContexts();
            window.Close();
        }

        public GameObject GetGameObject() {
            return (this.gameObject);
        }

        public IArkMechSector GetSector() {
            return (ArkMechanicusManager.GetSector<ArkMechSectorShop>());
        }
        
        /// <summary>
        /// Hooked to each blueprint's pointer enter in Init.
        /// </summary>
        private void PreviewBlueprint(Blueprint blueprint) {
            ArkMechSectorShop sector = ArkMechanicusManager.GetSector<ArkMechSectorShop>();
            sector.Preview(blueprint.GetEquipment());
        }

        private void UnPreviewBlueprint() {
            ArkMechSectorShop sector = ArkMechanicusManager.GetSector<ArkMechSectorShop>();
            sector.ResetPreview();
        }
    }
}
