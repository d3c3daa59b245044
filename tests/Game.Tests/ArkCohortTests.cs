using System.Collections.Generic;
using System.Linq;
using Mechanicus.ArkMechanicus;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Game;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZenveVik.GameSystems.Contexts;

namespace Game.Tests
{
    /// <summary>
    /// The cohort of the hub: techpriests customized with augments and equipment, levelled up in
    /// their skill tree, and the team's colours.
    /// </summary>
    public class ArkCohortTests : ArkHubScene
    {
        /// <summary>
        /// A skill whose only behaviour is the icon one, so the tree screen has something to show
        /// for it.
        /// </summary>
        Skill SkillAsset(string name)
        {
            return Asset<Skill>(name).Set("behaviours", new List<ISkillBehaviour> { new SkillBehaviourIcons() });
        }

        static SkillTreeNodeSkill Node(Skill skill)
        {
            return new SkillTreeNodeSkill().Set("skill", skill);
        }

        /// <summary>
        /// A skill tree of two disciplines (two skills, then one), and the screen that shows one
        /// branch per discipline with a place per node.
        /// </summary>
        UIArkMechSkillTree BuildSkillTree()
        {
            // Replaces the library's tree, so the branch and node indexes the tests click are
            // fixed: branch 0 holds Servo then Auspex, branch 1 holds Command.
            Library.skillTreeConfig = new SkillTree();
            Library.skillTreeConfig.branches.Add(new SkillTreeBranch { skillType = SkillTree.TYPE.EXPLORATOR, nodes = { Node(SkillAsset("Servo")), Node(SkillAsset("Auspex")) } });
            Library.skillTreeConfig.branches.Add(new SkillTreeBranch { skillType = SkillTree.TYPE.SECUTOR, nodes = { Node(SkillAsset("Command")) } });

            UIArkMechSkillTree screen = Ui.GetComponentInChildren<UIArkMechWindowCustomization>(true).skillTree;
            screen.branches = new List<UIFixedItemContainer>();
            // Two places per branch, whatever the number of nodes, so branch 1's second place has
            // no node.
            for (int b = 0; b < 2; b++)
            {
                UIFixedItemContainer branch = Make<UIFixedItemContainer>(screen.transform, "Branch" + b);
                branch.items = new List<UIPrefabContainer> { Make<UIPrefabContainer>(branch.transform), Make<UIPrefabContainer>(branch.transform) };
                screen.branches.Add(branch);
            }
            return screen;
        }

        /// <summary>
        /// The player goes to the team sector and clicks the techpriest at the slot.
        /// </summary>
        UIArkMechWindowCustomization Customize(int slot)
        {
            Click(Ui.Wired<UIArkMechNav>("refUiNav").btnTeam);
            Assert.True(RunUntil(() => GameContextSystem.HasContext(GameContext<GameContextArkCohort>.Instance)));
            ArkMechSectorTeam team = ArkMechanicusManager.GetSector<ArkMechSectorTeam>();
            team.teamSlots[slot].GetComponentInChildren<HUDArkMechTeamSlotButton>().OnMouseUpAsButton();
            Assert.True(RunUntil(() => GameContextSystem.HasContext(GameContext<GameContextArkCohortCustomize>.Instance)));
            return UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
        }

        /// <summary>
        /// The button inside the place of that node; null when the place holds none.
        /// </summary>
        static UISkillButton SkillButton(UIArkMechSkillTree screen, int branch, int node)
        {
            return screen.branches[branch].items[node].Container.GetComponentInChildren<UISkillButton>();
        }

        [Fact]
        public void LevellingUpPaysTheLevelAndLearnsTheSkillChosen()
        {
            SaveState save = BuildHubAfterIntro();
            UIArkMechSkillTree screen = BuildSkillTree();
            EnterHub();
            // 200 owned against a first level of 150 leaves the 50 checked below.
            ArkMechanicusConfig.ResourceDataOwned = 200;
            TechpriestData alpha = save.dataArk.team.techpriestsData[0];
            int capacity = alpha.augmentCapacity;
            UIArkMechWindowCustomization window = Customize(0);
            window.OpenSkillTree();

            Click(SkillButton(screen, 0, 0));
            UIArkMechSkillTreePopup popup = screen.Wired<UIArkMechSkillTreePopup>("skillTreePopup");
            Assert.Equal(150, popup.costHandlerLevelup.Wired<int>("value"));
            popup.OnClickBtnBuy();
            Run(90);

            AssertNoErrors();
            Assert.Equal(50, ArkMechanicusConfig.ResourceDataOwned);
            Assert.Equal(2, alpha.level);
            // Each level raises the augment capacity by one.
            Assert.Equal(capacity + 1, alpha.augmentCapacity);
            Assert.Equal(1, alpha.GetSkillTree().branches[0].nodes[0].GetSpentPoint());
            Assert.Contains(alpha.GetEquipedSkills(), s => s.GetRefSkill().name == "Servo");
        }
    
        /// <summary>
        /// The player clicks a node of the open skill tree and, if the unlock popup opens, buys it.
        /// </summary>
        bool LevelUp(UIArkMechWindowCustomization window, UIArkMechSkillTree screen, int branch, int node)
        {
            window.OpenSkillTree();
            Click(SkillButton(screen, branch, node));
            Run(3);
            // The popup counts as shown while still opening, since only three steps have run since
            // the click. A refused level-up leaves it closed, and then nothing is bought.
            if (screen.Wired<UIPanel>("skillTreePopupPanel").state is not (UIPanel.STATE.OPEN or UIPanel.STATE.OPENING))
                return false;
            screen.Wired<UIArkMechSkillTreePopup>("skillTreePopup").OnClickBtnBuy();
            Run(3);
            return true;
        }

        [Fact]
        public void EachLevelCostsMoreAndIsRefusedWithoutTheBlackstone()
        {
            SaveState save = BuildHubAfterIntro();
            UIArkMechSkillTree screen = BuildSkillTree();
            EnterHub();
            // Costs grow with each level: 400 - 150 = 250 after the first, 250 - 200 = 50 after
            // the second, and 50 is too little for the third.
            ArkMechanicusConfig.ResourceDataOwned = 400;
            UIArkMechWindowCustomization window = Customize(0);

            Assert.True(LevelUp(window, screen, 0, 0));
            Assert.Equal(250, ArkMechanicusConfig.ResourceDataOwned);
            Assert.True(LevelUp(window, screen, 0, 1));
            Assert.Equal(50, ArkMechanicusConfig.ResourceDataOwned);
            Assert.False(LevelUp(window, screen, 1, 0));

            Assert.Equal("Not enough blackstone to level up", screen.Wired<UIArkErrorMessage>("uiArkErrorMessage").Wired<TextMeshProUGUI>("txtError").text);
            Assert.Equal(50, ArkMechanicusConfig.ResourceDataOwned);
            // Two levels bought from level 1; the refused one changed neither the level nor the
            // blackstone.
            Assert.Equal(3, save.dataArk.team.techpriestsData[0].level);
            AssertNoErrors();
        }

        [Fact]
        public void WhenTheDisciplineIsRandomOnlyTheRandomButtonLevelsUp()
        {
            SaveState save = NewGame(new GameNewSaveState.Data { discipline = 2 });
            BuildHubAfterIntro(save);
            UIArkMechSkillTree screen = BuildSkillTree();
            EnterHub();
            // Exactly the first level's cost, so the random level-up leaves 0.
            ArkMechanicusConfig.ResourceDataOwned = 150;
            TechpriestData alpha = save.dataArk.team.techpriestsData[0];
            UIArkMechWindowCustomization window = Customize(0);

            // With this discipline a node click is refused, and the random button is the only way
            // to level up.
            Assert.False(LevelUp(window, screen, 0, 0));
            Assert.Equal("Levels are drawn at random", screen.Wired<UIArkErrorMessage>("uiArkErrorMessage").Wired<TextMeshProUGUI>("txtError").text);
            Assert.True(screen.Wired<GameObject>("randomButtonContainer").activeSelf);

            screen.RandomLevelUp();

            Assert.Equal(0, ArkMechanicusConfig.ResourceDataOwned);
            Assert.Equal(2, alpha.level);
            // The random level-up unlocks exactly one skill, whichever branch it lands in.
            Assert.Equal(1, alpha.GetSkillTree().GetAvailableBranches().Sum(branch => branch.GetUnlockedSkills().Count));
            AssertNoErrors();
        }
    
        /// <summary>
        /// A swatch of the custom palette: a button showing its colour.
        /// </summary>
        UnityEngine.UI.Button Swatch(GameObject palette, Color color)
        {
            UnityEngine.UI.Button swatch = Make<UnityEngine.UI.Button>(palette.transform);
            Make<UnityEngine.UI.Image>(swatch.transform).color = color;
            return swatch;
        }

        [Fact]
        public void TheCohortColoursComeFromAPresetOrTheCustomPaletteAndReachTheShaders()
        {
            SaveState save = BuildHubAfterIntro();
            // The colour window is made under the team window before the hub is entered, with one
            // swatch in each custom palette.
            UIArkMechWindowTeamColorCustomize colours = Make<UIArkMechWindowTeamColorCustomize>(Ui.GetComponentInChildren<UIArkMechWindowTeam>(true).transform);
            UnityEngine.UI.Button green = Swatch(colours.Wired<GameObject>("customPrimaryContainer"), Color.green);
            UnityEngine.UI.Button blue = Swatch(colours.Wired<GameObject>("customSecondaryContainer"), Color.blue);
            EnterHub();
            Click(Ui.Wired<UIArkMechNav>("refUiNav").btnTeam);
            Assert.True(RunUntil(() => GameContextSystem.HasContext(GameContext<GameContextArkCohort>.Instance)));

            colours.OnClickCustomize();
            Assert.True(GameContextSystem.HasContext(GameContext<GameContextArkCohortColor>.Instance));
            colours.OnClickRyza();
            Assert.Equal(GameplayConfig.ryzaPrimaryColor, save.dataArk.team.GetPrimaryColor());
            Assert.Equal(GameplayConfig.ryzaPrimaryColor, Shader.GetGlobalColor("MechanicusPrimaryColor"));
            Assert.Equal(GameplayConfig.ryzaPrimaryIntensity, Shader.GetGlobalFloat("MechanicusPrimaryIntensity"));
            Assert.Equal(GameplayConfig.ryzaSecondaryColor, Shader.GetGlobalColor("MechanicusSecondaryColor"));

            colours.OnClickCustom();
            Assert.True(GameContextSystem.HasContext(GameContext<GameContextArkCohortColorCustom>.Instance));
            green.onClick.Invoke();
            blue.onClick.Invoke();
            // Setting the value does not run the window's handler here, so the test calls it; the
            // handler reads 0.25 from the slider.
            colours.Wired<UnityEngine.UI.Slider>("customPrimaryIntensitySlider").value = 0.25f;
            colours.OnSliderPrimaryIntensity();

            Assert.Equal(Color.green, Shader.GetGlobalColor("MechanicusPrimaryColor"));
            Assert.Equal(Color.blue, Shader.GetGlobalColor("MechanicusSecondaryColor"));
            Assert.Equal(0.25f, save.dataArk.team.GetPrimaryIntensity());
            Assert.Equal(Color.green, colours.Wired<UnityEngine.UI.Image>("customPrimaryImage").color);
            AssertNoErrors();
        }
    
        /// <summary>
        /// A blueprint the campaign owns, for gear plugged in the given slots at the given cost.
        /// </summary>
        Blueprint Gear(string name, int plugCost, params SLOT[] slots)
        {
            // The plug cost counts against the techpriest's augment capacity, and the gear fits
            // only the slots listed.
            Equipment equipment = Asset<Equipment>(name).Set("behaviours", new List<IEquipmentBehaviour>
            {
                new EquipmentBehaviourModelCustomizeTechpriest().Set("plugCost", plugCost).Set("availableSlots", new List<SLOT>(slots))
            });
            Blueprint blueprint = Asset<Blueprint>(name + "Blueprint").Set("equipment", equipment);
            return blueprint;
        }

        /// <summary>
        /// The player drags the gear from the storage onto the slot.
        /// </summary>
        void Drag(UIArkMechWindowCustomization window, Blueprint gear, UIArkMechCustomizationSlot slot)
        {
            // The storage entry showing this blueprint; there must be one, or the drag calls below
            // fail on null.
            UIBlueprint entry = System.Array.Find(window.GetComponentsInChildren<UIBlueprint>(), b => b.Blueprint == gear);
            PointerEventData drag = new PointerEventData(EventSystem.current);
            ((IBeginDragHandler) entry).OnBeginDrag(drag);
            slot.OnDrop(drag);
            ((IEndDragHandler) drag.pointerDrag.GetComponent<UIEquipment>()).OnEndDrag(drag);
            Run(1);
        }

        [Fact]
        public void GearIsPluggedWithinTheAugmentCapacityAndUnplugged()
        {
            SaveState save = BuildHubAfterIntro();
            Blueprint gun = Gear("Autogun", 0, SLOT.HANDS);
            Blueprint servoArm = Gear("ServoArm", 2, SLOT.BACKPACK_1);
            Blueprint mindImpulse = Gear("MindImpulse", 1, SLOT.BACKPACK_2);
            foreach (Blueprint gear in new[] { gun, servoArm, mindImpulse })
                Library.UnlockBlueprint(gear);
            UIArkMechWindowCustomization window = Ui.GetComponentInChildren<UIArkMechWindowCustomization>(true);
            List<UIArkMechCustomizationSlot> slots = new List<UIArkMechCustomizationSlot>();
            foreach (SLOT slot in new[] { SLOT.HANDS, SLOT.BACKPACK_1, SLOT.BACKPACK_2 })
            {
                UIArkMechCustomizationSlot socket = Make<UIArkMechCustomizationSlot>(window.transform, slot.ToString());
                socket.slot = slot;
                slots.Add(socket);
            }
            // The window's slots become these three, in the order HANDS, BACKPACK_1, BACKPACK_2
            // that the indexes below use.
            window.Set("techpriestCustomizationSlots", slots);
            EnterHub();
            TechpriestData alpha = save.dataArk.team.techpriestsData[0];
            // Capacity 2: the gun (0) and the servo arm (2) use all of it, so the mind impulse (1)
            // is refused until the arm is unplugged.
            Assert.Equal(2, alpha.GetTotalEnergy());
            Customize(0);

            Drag(window, gun, slots[0]);
            Drag(window, servoArm, slots[1]);
            Assert.False(alpha.IsNaked());
            Assert.Equal(2, alpha.GetUsedEnergy());
            Assert.NotNull(slots[1].UiEquipment);

            // No capacity is left for a third gear.
            Drag(window, mindImpulse, slots[2]);
            Assert.Null(alpha.GetEquipment(SLOT.BACKPACK_2));
            Assert.Null(slots[2].UiEquipment);
            Assert.Equal("Not enough augment capacity", window.Wired<UIArkErrorMessage>("uiArkErrorMessage").Wired<TextMeshProUGUI>("txtError").text);

            // A right click unplugs.
            slots[1].OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right });
            Run(1);
            Assert.Null(alpha.GetEquipment(SLOT.BACKPACK_1));
            // Only the gun is left, and it costs nothing.
            Assert.Equal(0, alpha.GetUsedEnergy());
            Drag(window, mindImpulse, slots[2]);
            Assert.NotNull(alpha.GetEquipment(SLOT.BACKPACK_2));

            // The techpriest's card shows the capacity used: one plot of two.
            Transform plots = window.GetComponentInChildren<UIArkMechEntityInfo>().customizationGauge.container.transform;
            Assert.Equal(2, plots.childCount);
            Assert.Equal(Color.cyan, plots.GetChild(0).GetComponentInChildren<UnityEngine.UI.Image>().color);
            Assert.Equal(Color.white, plots.GetChild(1).GetComponentInChildren<UnityEngine.UI.Image>().color);
            AssertNoErrors();
        }
    }
}
