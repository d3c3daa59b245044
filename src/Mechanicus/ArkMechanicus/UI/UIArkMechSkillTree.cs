/*
 * Drives the techpriest skill-tree panel. Populate binds a TechpriestData's SkillTree and fills
 * each branch container slot with a skill button or an equipment node. Each node adds a refresh
 * closure to the private OnRefresh event. A click runs a fixed chain of checks (the Discipline
 * setting, CanBeUnlocked, CanLevelUp): a failure shows an error message, a pass opens the unlock
 * popup and pushes a game context layer. The unlock itself happens in LevelUpSkill or
 * LevelUpEquipment, which spend the cost through LevelUp, write the tree data back to the
 * techpriest and refresh. Refresh and SaveData listen to the tree only between Populate or
 * OnEnable and OnDisable.
 */
using System;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.GameSystems.Ui;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.Platform;
using ZenveVik.Utils;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechSkillTree : UIPanel, IUIArkMechTechpriest, IInitializable
    {
        /// <summary>
        /// Opened by a valid node click and force-closed on every enable and disable.
        /// </summary>
        [SerializeField]
        private UIPanel skillTreePopupPanel;

        /// <summary>
        /// Equipment nodes copy this popup's OnCancel when they are built, so SetOnDialogCancel
        /// must be called before Populate for them to receive it.
        /// </summary>
        [SerializeField]
        private UIArkMechSkillTreePopup skillTreePopup;

        /// <summary>
        /// Shared hint label. Its color at Awake becomes colorDefault, and each branch's
        /// description component writes into it on hover.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI labelDescriptionDiscipline;

        [SerializeField]
        private UISkillButton skillNodePrefab;

        [SerializeField]
        private UIArkMechSkillTreeEquipment equipmentNodePrefab;

        [SerializeField]
        private UIArkErrorMessage uiArkErrorMessage;

        /// <summary>
        /// Paired with skillTree.branches by index. If Initialize removes the Heretek container,
        /// every later container shifts down one branch.
        /// </summary>
        public List<UIFixedItemContainer> branches;

        public UIFixedItemContainer brancheDlcHeretek;

        private TechpriestData techpriestData;

        private SkillTree skillTree;

        [SerializeField]
        private GameObject randomButtonContainer;

        [SerializeField]
        private TextMeshProUGUI txtPreviewCostRandomButton;

        /// <summary>
        /// Multicast event with one closure per built node. Populate resets it to null so only
        /// nodes from the latest build are refreshed.
        /// </summary>
        private event Action OnRefresh;

        /// <summary>
        /// Captured here, before OnEnable lowers the alpha to 0.25. The field is static so the
        /// description component fades from the same base color.
        /// </summary>
        private void Awake()
        {
            UIArkMechSkillTree.colorDefault = this.labelDescriptionDiscipline.color;
        }

        public void SetOnDialogCancel(Action cancel)
        {
            this.skillTreePopup.OnCancel = cancel;
        }

        /// <summary>
        /// The Heretek branch survives only when the platform owns the DLC and the save setting
        /// enables it; otherwise its container is destroyed and unlisted.
        /// </summary>
        void IInitializable.Initialize()
        {
            if (!Platform.Get().HasDlc(DlcConfig.DLC_HERETECK) || !SaveManager.Get().dataArk.Settings.HeretekDlc)
            {
                if (this.brancheDlcHeretek != null)
                {
                    UnityEngine.Object.Destroy(this.brancheDlcHeretek.gameObject);
                    this.branches.Remove(this.brancheDlcHeretek);
                }
            }
        }

        /// <summary>
        /// Pairs containers and tree branches up to the shorter list. With 4 containers and 3
        /// branches, the fourth container is left untouched.
        /// </summary>
        public void Populate(TechpriestData techpriestData)
        {
            this.techpriestData = techpriestData;
            this.skillTree = techpriestData.GetSkillTree();
            this.OnRefresh = null;
            for (int i = 0; i < this.branches.Count; i++)
            {
                if (i >= this.skillTree.branches.Count)
                {
                    break;
                }
                SkillTreeBranch skillTreeBranch = this.skillTree.branches[i];
                UIFixedItemContainer container = this.branches[i];
                this.SetupBranch(skillTreeBranch, container);
            }
            // Clearing first keeps repeated Populate calls from stacking duplicate listeners.
            // After this, each tree change runs Refresh and then SaveData.
            this.skillTree.ClearListener();
            this.skillTree.Listen(new Action(this.Refresh));
            this.skillTree.Listen(new Action(this.SaveData));
            this.Refresh();
        }

        /// <summary>
        /// Re-adds the listeners that OnDisable removed. It does nothing until Populate has run,
        /// then resets the hint label to the generic info text at alpha 0.25.
        /// </summary>
        private void OnEnable()
        {
            if (this.skillTree == null)
            {
                return;
            }
            this.skillTree.Listen(new Action(this.Refresh));
            this.skillTree.Listen(new Action(this.SaveData));
            this.skillTreePopupPanel.Close(true);
            this.labelDescriptionDiscipline.text = I2.Loc.ScriptLocalization.HUB.Customization_Discipline_Info;
            this.labelDescriptionDiscipline.color = new Color(UIArkMechSkillTree.colorDefault.r, UIArkMechSkillTree.colorDefault.g, UIArkMechSkillTree.colorDefault.b, 0.25f);
        }

        /// <summary>
        /// Drops all tree listeners, so changes made while the panel is hidden neither refresh it
        /// nor save through it.
        /// </summary>
        private void OnDisable()
        {
            if (this.skillTree == null)
            {
                return;
            }
            this.skillTree.ClearListener();
            this.skillTreePopupPanel.Close(true);
        }

        private void OnDestroy()
        {
            this.OnRefresh = null;
        }

        /// <summary>
        /// Stores a fresh snapshot of the tree into the techpriest, which is how tree changes
        /// persist.
        /// </summary>
        private void SaveData()
        {
            this.techpriestData.SkillTreeData = this.skillTree.GetData();
        }

        /// <summary>
        /// Builds at most min(container.items.Count, nodes.Count) nodes. A node that is neither
        /// kind leaves its slot empty. nodeSkill is declared inside the loop, so each closure keeps
        /// its own node.
        /// </summary>
        private void SetupBranch(SkillTreeBranch skillTreeBranch, UIFixedItemContainer container)
        {
            container.banner.sprite = skillTreeBranch.branchImage;
            container.title.text = skillTreeBranch.branchName.TranslateAndFormat(new object[0]);
            // Read once for the first state of the equipment nodes; their later refresh closures
            // read the current value.
            int skillTreePoints = this.techpriestData.skillTreePoints;
            // Nothing in this method sets flag, so each description component receives
            // unlockedBranch false and starts with a greyed banner.
            bool flag = false;
            for (int i = 0; i < container.items.Count; i++)
            {
                if (i >= skillTreeBranch.nodes.Count)
                {
                    break;
                }
                if (skillTreeBranch.nodes[i] is SkillTreeNodeSkill)
                {
                    SkillTreeNodeSkill nodeSkill = (SkillTreeNodeSkill)skillTreeBranch.nodes[i];
                    UISkillButton uiskillButton = UnityEngine.Object.Instantiate<UISkillButton>(this.skillNodePrefab);
                    uiskillButton.Setup(nodeSkill.GetSkillInstance(this.techpriestData));
                    uiskillButton.OnPressed += delegate()
                    {
                        this.OnSkillNodeClicked(nodeSkill);
                    };
                    uiskillButton.OnEnter += delegate(UIStateButton.STATE s)
                    {
                        this.OnSkillNodeEnter(nodeSkill);
                    };
                    uiskillButton.OnExit += delegate()
                    {
                        this.OnSkillNodeExit(nodeSkill);
                    };
                    this.OnRefresh += delegate()
                    {
                        this.RefreshSkillButton(uiskillButton, nodeSkill);
                    };
                    container.items[i].Push(uiskillButton.transform);
                }
                if (skillTreeBranch.nodes[i] is SkillTreeNodeEquipment)
                {
                    UIArkMechSkillTreeEquipment uiArkMechSkillTreeEquipment = UnityEngine.Object.Instantiate<UIArkMechSkillTreeEquipment>(this.equipmentNodePrefab);
                    uiArkMechSkillTreeEquipment.SetOnClose(this.skillTreePopup.OnCancel);
                    uiArkMechSkillTreeEquipment.Populate(skillTreeBranch.nodes[i] as SkillTreeNodeEquipment, skillTreePoints);
                    uiArkMechSkillTreeEquipment.OnChooseSlot += this.OnEquipmentNodeChooseSlot;
                    this.OnRefresh += delegate()
                    {
                        uiArkMechSkillTreeEquipment.Refresh(this.techpriestData.skillTreePoints);
                    };
                    container.items[i].Push(uiArkMechSkillTreeEquipment.transform);
                }
            }
            UIArkMechSkillTreeDescription componentInChildren = container.GetComponentInChildren<UIArkMechSkillTreeDescription>();
            if (componentInChildren != null)
            {
                componentInChildren.Populate(skillTreeBranch, container.banner, this.labelDescriptionDiscipline, flag);
            }
            // The event already holds the closures of earlier branches, so with three branches the
            // first branch's nodes are refreshed three times during Populate.
            if (this.OnRefresh != null)
            {
                this.OnRefresh();
            }
        }

        /// <summary>
        /// Takes the cost for the current level before AddLevel: a level 5 techpriest pays
        /// GetXPForNextLevel(5). Nothing is checked here, so callers must check CanLevelUp first.
        /// </summary>
        private void LevelUp()
        {
            ArkMechanicusConfig.ResourceDataOwned -= AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(this.techpriestData.level);
            this.techpriestData.AddLevel();
            this.techpriestData.augmentCapacity++;
            if (this.OnRefresh != null)
            {
                this.OnRefresh();
            }
        }

        /// <summary>
        /// Unlocks a node chosen by the tree. Nothing happens when no node is left or when an
        /// equipment node has no free slot. The Discipline setting is not checked on this path.
        /// </summary>
        public void RandomLevelUp()
        {
            if (!ArkMechanicusConfig.CanLevelUp(this.techpriestData))
            {
                this.LevelUpForbiddenBlackstone();
                return;
            }
            UIArkMechWindowCustomization window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
            SkillTreeNode randomSkillTreeNodeToUnlock = this.skillTree.GetRandomSkillTreeNodeToUnlock();
            if (randomSkillTreeNodeToUnlock == null)
            {
                return;
            }
            SkillTreeNodeSkill skillTreeNodeSkill = randomSkillTreeNodeToUnlock as SkillTreeNodeSkill;
            if (skillTreeNodeSkill != null)
            {
                window.skillTree.LevelUpSkill(skillTreeNodeSkill);
            }
            SkillTreeNodeEquipment skillTreeNodeEquipment = randomSkillTreeNodeToUnlock as SkillTreeNodeEquipment;
            if (skillTreeNodeEquipment != null)
            {
                List<SLOT> availableSlots = skillTreeNodeEquipment.GetAvailableSlots();
                if (availableSlots != null && availableSlots.Count > 0)
                {
                    SLOT random = availableSlots.GetRandom<SLOT>();
                    window.skillTree.LevelUpEquipment(skillTreeNodeEquipment, random);
                }
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first failure picks the sound and the message. A
        /// pass only opens the popup for this node; no point is spent here.
        /// </summary>
        private void OnSkillNodeClicked(SkillTreeNodeSkill nodeSkill)
        {
            if (SaveManager.Get().dataArk.Settings.Discipline == 2)
            {
                FmodExtensions.SafePlayOneShot(base.gameObject, "event:/UI/M_UI_sfx_Bouton_Impossible");
                this.LevelUpForbiddenRandom();
                return;
            }
            if (!this.techpriestData.SkillTreeData.CanBeUnlocked(nodeSkill))
            {
                FmodExtensions.SafePlayOneShot(base.gameObject, "event:/UI/M_UI_sfx_Bouton_Impossible");
                this.LevelUpForbiddenCantUnlock();
                return;
            }
            if (!ArkMechanicusConfig.CanLevelUp(this.techpriestData) || !nodeSkill.CanAddPoint())
            {
                FmodExtensions.SafePlayOneShot(base.gameObject, "event:/UI/M_UI_sfx_Bouton_Impossible");
                this.LevelUpForbiddenBlackstone();
                return;
            }
            FmodExtensions.SafePlayOneShot(base.gameObject, "event:/UI/M_UI_Bouton_SkillTree_ouverture_petitSousMenu_NouvelEmplacement");
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().tutoHubLevelUp.messages, SaveManager.Get().dataArk.story.tutoHubLevelUp, null);
            this.GoToDisciplineUnlockMenu();
            this.skillTreePopupPanel.Open();
            this.skillTreePopup.Refresh(this.techpriestData, nodeSkill);
        }

        /// <summary>
        /// Pushes the unlock context layer and schedules controller auto-selection, both with the
        /// same argument, 1.
        /// </summary>
        public void GoToDisciplineUnlockMenu()
        {
            CoroutineUtils.AddLayerDelayed(this, GameContext<GameContextArkCohortCustomizeDisciplineUnlock>.Instance, 1, GameContextSystem.INDEX.MAIN);
            CoroutineUtils.InvokeFunction(this, delegate()
            {
                ControllerManager.AutoSelectObject();
            }, 1);
        }

        /// <summary>
        /// LevelUp pays and refreshes first. The point and the skill are added next, and the data
        /// is then saved and refreshed again, so buttons and the achievement check see the new
        /// point.
        /// </summary>
        public void LevelUpSkill(SkillTreeNodeSkill nodeSkill)
        {
            this.LevelUp();
            nodeSkill.AddPoint();
            this.techpriestData.AddSkill(nodeSkill.GetSkillRef());
            this.techpriestData.SkillTreeData = this.skillTree.GetData();
            this.Refresh();
            this.CheckAchievement();
        }

        /// <summary>
        /// The thresholds add up: two fully unlocked branches request both achievements, and every
        /// level-up requests them again.
        /// </summary>
        private void CheckAchievement()
        {
            int nbFullUnlockedBranches = this.skillTree.GetData().GetNbFullUnlockedBranches();
            if (nbFullUnlockedBranches >= 1)
            {
                Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_7);
            }
            if (nbFullUnlockedBranches >= 2)
            {
                Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_8);
            }
        }

        /// <summary>
        /// The tooltip skill is built for EntityEmpty.blank, while the button icon is built for
        /// this techpriest.
        /// </summary>
        private void OnSkillNodeEnter(SkillTreeNodeSkill nodeSkill)
        {
            UIArkMechWindowCustomization window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
            window.skills.ShowSkillInfo(nodeSkill.GetSkillInstance(EntityEmpty.blank));
        }

        private void OnSkillNodeExit(SkillTreeNodeSkill nodeSkill)
        {
            UIArkMechWindowCustomization window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
            window.skills.HideSkillInfo();
        }

        /// <summary>
        /// Same checks and order as a skill click, but no sounds. The popup opens before the
        /// context layer is pushed and receives the chosen slot.
        /// </summary>
        private void OnEquipmentNodeChooseSlot(SkillTreeNodeEquipment nodeEquipment, SLOT slot)
        {
            if (SaveManager.Get().dataArk.Settings.Discipline == 2)
            {
                this.LevelUpForbiddenRandom();
                return;
            }
            if (!this.techpriestData.SkillTreeData.CanBeUnlocked(nodeEquipment))
            {
                this.LevelUpForbiddenCantUnlock();
                return;
            }
            if (!ArkMechanicusConfig.CanLevelUp(this.techpriestData))
            {
                this.LevelUpForbiddenBlackstone();
                return;
            }
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().tutoHubLevelUp.messages, SaveManager.Get().dataArk.story.tutoHubLevelUp, null);
            this.skillTreePopupPanel.Open();
            this.skillTreePopup.Refresh(this.techpriestData, nodeEquipment, slot);
            this.GoToUnlockMenu();
        }

        /// <summary>
        /// Unlike GoToDisciplineUnlockMenu, it passes 2 and schedules no auto-selection.
        /// </summary>
        public void GoToUnlockMenu()
        {
            CoroutineUtils.AddLayerDelayed(this, GameContext<GameContextArkCohortCustomizeDisciplineUnlock>.Instance, 2, GameContextSystem.INDEX.MAIN);
        }

        public void LevelUpEquipment(SkillTreeNodeEquipment nodeEquipment, SLOT slot)
        {
            this.LevelUp();
            nodeEquipment.SelectSlot(slot);
            this.techpriestData.SkillTreeData = this.skillTree.GetData();
            this.Refresh();
            this.CheckAchievement();
        }

        /// <summary>
        /// This and the next two methods are public because equipment nodes call them through the
        /// customization window. Each shows its localized message and glitches the window.
        /// </summary>
        public void LevelUpForbiddenBlackstone()
        {
            this.uiArkErrorMessage.Show(I2.Loc.ScriptLocalization.Update1.HUB_Customization_LevelUp_Forbidden, 2f);
            UIArkMechanicus.Glitch(null);
        }

        public void LevelUpForbiddenCantUnlock()
        {
            this.uiArkErrorMessage.Show(I2.Loc.ScriptLocalization.DlcHeretek.HUB_LevelUp_Forbidden_Discipline_Unique, 2f);
            UIArkMechanicus.Glitch(null);
        }

        public void LevelUpForbiddenRandom()
        {
            this.uiArkErrorMessage.Show(I2.Loc.ScriptLocalization.DlcHeretek.HUB_LevelUp_Forbidden_Discipline_Random, 2f);
            UIArkMechanicus.Glitch(null);
        }

        /// <summary>
        /// Runs every node closure. The random button is shown only while Discipline is 2 and the
        /// tree is not fully unlocked, and it previews the cost of the next level.
        /// </summary>
        private void Refresh()
        {
            if (this.OnRefresh != null)
            {
                this.OnRefresh();
            }
            if (SaveManager.Get().dataArk.Settings.Discipline == 2 && !this.techpriestData.GetSkillTree().IsFullUnlocked())
            {
                this.randomButtonContainer.SetActive(true);
                this.txtPreviewCostRandomButton.text = AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(this.techpriestData.level).ToString();
                return;
            }
            this.randomButtonContainer.SetActive(false);
        }

        /// <summary>
        /// Highlight and sprite mapping are reset first because button state lasts between
        /// refreshes. A node with spent points always stays highlighted.
        /// </summary>
        private void RefreshSkillButton(UIIconButton button, SkillTreeNodeSkill skillNode)
        {
            button.icon.sprite = skillNode.GetSkillInstance(this.techpriestData).Get<SkillBehaviourIcons>().GetIcon();
            UIStateButtonSpriteSwapEffect component = button.GetComponent<UIStateButtonSpriteSwapEffect>();
            button.ReleaseHighlight();
            component.RevertMapper();
            if (skillNode.GetSpentPoint() > 0)
            {
                button.ForceHighlight();
                return;
            }
            // Any one of the four conditions disables the button. The disabled sprite is copied
            // into normal and highlight so hovering does not reveal it.
            if (!ArkMechanicusConfig.CanLevelUp(this.techpriestData) || !skillNode.unlocked || !this.techpriestData.SkillTreeData.CanBeUnlocked(skillNode) || SaveManager.Get().dataArk.Settings.Discipline == 2)
            {
                button.Disable();
                component.stateMap.normal = component.stateMap.disabled;
                component.stateMap.highlight = component.stateMap.disabled;
                return;
            }
            button.Enable();
        }

        /// <summary>
        /// Set from the hint label in Awake, and read by UIArkMechSkillTreeDescription.
        /// </summary>
        public static Color colorDefault;

        public static Color colorForbidden = Color.red;
    }
}
