/*
 * Equipment node button in the skill tree, with a popup that lists one button per available slot.
 * Refresh rebuilds that list and sets the node's icon and state. A click passes the Discipline,
 * CanBeUnlocked and CanLevelUp checks through the customization window's skill tree. It then shows
 * a shared dark backdrop, moves the popup under the window and pushes the equipment context layer.
 * Picking a slot raises OnChooseSlot and closes the popup; the other public methods switch or
 * reset game contexts.
 */
using System;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.GameSystems.Ui;
using ZenveVik.Utils;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Contexts;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using Mechanicus.ArkMechanicus.Config;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechSkillTreeEquipment : UIIconButton
    {
        /// <summary>
        /// popupPrefabContainer is fetched here, and Populate and Refresh depend on it.
        /// </summary>
        private void Awake()
        {
            base.OnClicked += this.OnPointerClick;
            this.popupPrefabContainer = this.popup.GetComponentInChildren<UIPrefabContainer>();
        }

        /// <summary>
        /// While open the popup sits under the window rather than under this node, so it is
        /// destroyed explicitly.
        /// </summary>
        private void OnDestroy()
        {
            UnityEngine.Object.Destroy(this.popup.gameObject);
        }

        /// <summary>
        /// Destroys the backdrop all nodes share. The next click sees it as null and creates a new
        /// one.
        /// </summary>
        private void OnDisable()
        {
            if (UIArkMechSkillTreeEquipment.bgPopup != null)
            {
                UnityEngine.Object.Destroy(UIArkMechSkillTreeEquipment.bgPopup);
            }
            this.popup.Close(true);
        }

        public void Populate(SkillTreeNodeEquipment nodeEquipment, int remainingPoint)
        {
            this.nodeEquipment = nodeEquipment;
            this.Refresh(remainingPoint);
        }

        public void SetOnClose(Action act)
        {
            this.OnClose = act;
        }

        /// <summary>
        /// Clears and rebuilds the slot buttons on every call. currentSlot is a per-iteration copy,
        /// so each closure reports its own slot.
        /// </summary>
        public void Refresh(int remainingPoint)
        {
            this.popupPrefabContainer.Clear();
            foreach (SLOT slot2 in this.nodeEquipment.GetAvailableSlots())
            {
                SLOT currentSlot = slot2;
                UIIconButton button = UnityEngine.Object.Instantiate<UIIconButton>(this.buttonPrefab);
                button.OnPressed += delegate()
                {
                    if (this.OnChooseSlot != null)
                    {
                        this.OnChooseSlot(this.nodeEquipment, currentSlot);
                    }
                    this.ClosePopup();
                };
                button.OnEnter += delegate(UIStateButton.STATE s)
                {
                    this.equipmentInfos = UnityEngine.Object.Instantiate<UIEquipmentInfos>(AssetLibrary.Get<UILibrary>().prEquipmentInfos);
                    this.equipmentInfos.Init(button.transform);
                    // The tooltip and the icon both use the first blueprint listed for the slot.
                    this.equipmentInfos.Show(this.nodeEquipment.equipments[currentSlot][0].GetEquipment(), null, 0, true);
                };
                button.OnExit += delegate()
                {
                    UnityEngine.Object.Destroy(this.equipmentInfos.gameObject);
                };
                button.icon.sprite = this.nodeEquipment.equipments[currentSlot][0].GetEquipment().Get<EquipmentBehaviourIcon>().icon;
                this.popupPrefabContainer.Push(button.transform);
                // Overwritten on each pass, so the last slot's button is the one
                // GoToEquipementkMenu selects.
                this.selectable = button.GetComponentInChildren<UiButton>().gameObject;
            }
            // A chosen slot shows its equipment icon untinted; otherwise the default icon is shown
            // tinted black.
            if (this.nodeEquipment.IsSlotChosen())
            {
                Blueprint currentEquipment = this.nodeEquipment.GetCurrentEquipment();
                if (currentEquipment != null)
                {
                    Equipment equipment = currentEquipment.GetEquipment();
                    if (equipment != null && equipment.Get<EquipmentBehaviourIcon>() != null)
                    {
                        this.icon.sprite = equipment.Get<EquipmentBehaviourIcon>().icon;
                    }
                }
                this.icon.color = Color.white;
            }
            else
            {
                this.icon.sprite = this.defaultIcon;
                this.icon.color = Color.black;
            }
            // With Discipline 2 the node is always disabled and is highlighted only when full.
            // Otherwise: full highlights it; then 0 points or a locked node disables it; anything
            // else sets it normal.
            if (SaveManager.Get().dataArk.Settings.Discipline == 2)
            {
                this.Disable();
                if (this.nodeEquipment.IsFull())
                {
                    base.ForceHighlight();
                    return;
                }
            }
            else
            {
                if (this.nodeEquipment.IsFull())
                {
                    base.ForceHighlight();
                    return;
                }
                if (remainingPoint <= 0 || !this.nodeEquipment.unlocked)
                {
                    this.Disable();
                    return;
                }
                base.SetState(UIStateButton.STATE.NORMAL);
            }
        }

        public void OnPopupClickBtnCancel()
        {
            this.ClosePopup();
        }

        /// <summary>
        /// Expects bgPopup to exist; OnPointerClick creates or re-activates it before opening the
        /// popup.
        /// </summary>
        private void ClosePopup()
        {
            UIArkMechSkillTreeEquipment.bgPopup.gameObject.SetActive(false);
            this.popup.transform.SetParent(base.transform);
            this.popup.Close();
        }

        public void CloseEquipementMenu()
        {
            CoroutineUtils.RemoveLayerDelayed(this, GameContext<GameContextArkCohortCustomizeDisciplineEquipment>.Instance, 1);
        }

        public void ResetToCustomize()
        {
            CoroutineUtils.InvokeFunction(this, delegate()
            {
                GameContextSystem.ResetContexts(true);
                GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomize>.Instance, GameContextSystem.INDEX.MAIN);
            }, 1);
        }

        public void ResetToDiscipline()
        {
            CoroutineUtils.InvokeFunction(this, delegate()
            {
                GameContextSystem.ResetContexts(true);
                GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomizeDiscipline>.Instance, GameContextSystem.INDEX.MAIN);
                if (this.OnClose != null)
                {
                    this.OnClose();
                }
            }, 1);
        }

        public void GoBackToDisciplineMenu()
        {
            CoroutineUtils.RemoveLayerDelayed(this, GameContext<GameContextArkCohortCustomizeDisciplineUnlock>.Instance, 1);
        }

        /// <summary>
        /// Selection is scheduled with argument 3, after the layer push scheduled with 1, and
        /// targets the last slot button Refresh built.
        /// </summary>
        public void GoToEquipementkMenu()
        {
            CoroutineUtils.AddLayerDelayed(this, GameContext<GameContextArkCohortCustomizeDisciplineEquipment>.Instance, 1, GameContextSystem.INDEX.MAIN);
            CoroutineUtils.InvokeFunction(this, delegate()
            {
                ControllerManager.SetSelectedObject(this.selectable, 0);
            }, 3);
        }

        /// <summary>
        /// Disabled, locked or already-chosen nodes return silently. The remaining checks follow
        /// the skill-click order and report through the window's skill tree.
        /// </summary>
        public void OnPointerClick()
        {
            if (base.state == UIStateButton.STATE.DISABLE)
            {
                return;
            }
            if (!this.nodeEquipment.unlocked)
            {
                return;
            }
            if (this.nodeEquipment.IsSlotChosen())
            {
                return;
            }
            UIArkMechWindowCustomization window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
            if (SaveManager.Get().dataArk.Settings.Discipline == 2)
            {
                window.skillTree.LevelUpForbiddenRandom();
                return;
            }
            if (!window.techpriestData.SkillTreeData.CanBeUnlocked(this.nodeEquipment))
            {
                window.skillTree.LevelUpForbiddenCantUnlock();
                return;
            }
            if (!ArkMechanicusConfig.CanLevelUp(window.techpriestData))
            {
                window.skillTree.LevelUpForbiddenBlackstone();
                return;
            }
            // Created once and sized to the screen's pixel size at that moment. Later clicks
            // re-activate it and re-parent it to the window.
            if (UIArkMechSkillTreeEquipment.bgPopup == null)
            {
                UIArkMechSkillTreeEquipment.bgPopup = new GameObject("BG");
                UIArkMechSkillTreeEquipment.bgPopup.transform.SetParent(window.transform);
                UIArkMechSkillTreeEquipment.bgPopup.transform.localPosition = Vector3.zero;
                UIArkMechSkillTreeEquipment.bgPopup.transform.localScale = Vector3.one;
                Image image = UIArkMechSkillTreeEquipment.bgPopup.AddComponent<Image>();
                image.color = new Color(0f, 0f, 0f, 0.98039216f);
                image.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                image.GetComponent<RectTransform>().sizeDelta = new Vector2((float)Screen.width, (float)Screen.height);
            }
            else
            {
                UIArkMechSkillTreeEquipment.bgPopup.gameObject.SetActive(true);
                UIArkMechSkillTreeEquipment.bgPopup.transform.SetParent(window.transform);
                UIArkMechSkillTreeEquipment.bgPopup.transform.localPosition = Vector3.zero;
                UIArkMechSkillTreeEquipment.bgPopup.transform.localScale = Vector3.one;
            }
            FmodExtensions.SafePlayOneShot(base.gameObject, "event:/UI/M_UI_Bouton_SkillTree_ouverture_petitSousMenu_NouvelEmplacement");
            this.popup.transform.SetParent(window.transform);
            this.popup.RectTransform.anchoredPosition = Vector2.zero;
            this.popup.Open();
            this.GoToEquipementkMenu();
        }

        public SkillTreeNodeEquipment nodeEquipment;

        /// <summary>
        /// Raised with this node and the picked slot; the skill tree subscribes
        /// OnEquipmentNodeChooseSlot.
        /// </summary>
        public Action<SkillTreeNodeEquipment, SLOT> OnChooseSlot;

        public UIIconButton buttonPrefab;

        private GameObject selectable;

        public UIPanel popup;

        public Sprite defaultIcon;

        private UIPrefabContainer popupPrefabContainer;

        /// <summary>
        /// Static, so every equipment node shares one backdrop.
        /// </summary>
        private static GameObject bgPopup;

        private UIEquipmentInfos equipmentInfos;

        private Action OnClose;
    }
}
