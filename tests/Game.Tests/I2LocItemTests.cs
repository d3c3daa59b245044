using System.Collections.Generic;
using System.IO;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Skills;
using TMPro;
using UnityEngine;
using Xunit;
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;

namespace Game.Tests
{
    /// <summary>
    /// The game's global text parameters ({[G_…]}) as the config scene provides them: an I2LocalizationConfig object
    /// whose items give colours, rule values and input prompts to every translated text.
    /// </summary>
    public class I2LocItemTests : EngineTest, System.IDisposable
    {
        const string Source =
            "Key,Type,Desc,English\n" +
            "Skill/DefensiveMatrix_Desc,Text,,<color=#{[G_COLOR_WHITE]}>Dodge {[G_DEFENSIVE_MATRIX_DODGE]}%</color> of {0} hits\n" +
            "Skill/Heal_Desc,Text,,Heals {[HEAL]} <color=#{[G_COLOR_HEALTH]}>HP</color>\n" +
            "Skill/Turns_Desc,Text,,Lasts {[TURN]} turn\n" +
            "Skill/Turns_Desc_Plural,Text,,Lasts {[TURN]} turns\n" +
            "UI/Skip,Text,,Hold {[G_HOLD_SKIP_INTRODUCTION]} to skip{[G_SUBMIT]} {[G_UNKNOWN]}\n" +
            "DlcHeretek/Keyboard_Escape,Text,,Esc\n";

        public I2LocItemTests()
        {
            LocalizationManager.LoadSource(Source);
            LocalizationManager.CurrentLanguage = "English";
        }

        // The parameter managers and the language source are global: each test leaves none registered and the source the
        // game ships.
        void System.IDisposable.Dispose()
        {
            LocalizationManager.ParamManagers.Clear();
            LocalizationManager.LoadSource(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "I2Languages.csv")));
            LocalizationManager.CurrentLanguage = "English";
            Dispose();
        }

        static void StartConfigScene()
        {
            new GameObject("I2LocalizationConfig").AddComponent<I2LocalizationConfig>();
            EngineLoop.Step();
        }

        [Fact]
        public void ConfigItemsFillTheirParametersIntoTheTermsText()
        {
            StartConfigScene();

            Assert.Equal("<color=#FFFFFFFF>Dodge 100%</color> of 3 hits", I2LocalizationManager.TranslateAndFormat("Skill/DefensiveMatrix_Desc", 3));

            // A skill description item fills its own parameters, then the global ones.
            ILocalizable item = new SkillI2LocItem("Skill/Heal_Desc", new List<I2LocParamValue> { new I2LocParamValue { Name = "HEAL", Value = "4" } }, null);
            Assert.Equal("Heals 4 <color=#" + ColorUtility.ToHtmlStringRGBA(Mechanicus.Data.Constants.ColorConstant.health) + ">HP</color>", item.Translate());
        }

        // A label localized before the config has started shows the placeholders; the config's start localizes it again.
        [Fact]
        public void LabelsLocalizedBeforeTheConfigStartsAreFilledWhenItStarts()
        {
            GameObject labelObject = new GameObject("Label");
            labelObject.SetActive(false);
            TextMeshProUGUI label = labelObject.AddComponent<TextMeshProUGUI>();
            labelObject.AddComponent<Localize>().Set("mTerm", "Skill/Heal_Desc");
            labelObject.SetActive(true);
            Assert.Equal("Heals {[HEAL]} <color=#{[G_COLOR_HEALTH]}>HP</color>", label.text);

            StartConfigScene();

            Assert.Equal("Heals {[HEAL]} <color=#" + ColorUtility.ToHtmlStringRGBA(Mechanicus.Data.Constants.ColorConstant.health) + ">HP</color>", label.text);
        }

        // With mouse and keyboard, a prompt shows its key's label in brackets, or nothing when the action has no key; a
        // name no item knows stays as written.
        [Fact]
        public void KeyboardPromptsShowTheKeyLabelOrNothingAndUnknownNamesStay()
        {
            StartConfigScene();

            Assert.Equal("Hold [Esc] to skip {[G_UNKNOWN]}", I2LocalizationManager.TranslateAndFormat("UI/Skip"));
            Assert.Equal("[Esc]", I2LocalizationConfig.GetGlobalActionTranslation(I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL));
            Assert.Equal(string.Empty, I2LocalizationConfig.GetGlobalActionTranslation(I2LocalizationConfig.GLOBAL_ACTION.NONE));
        }

        // An item whose plural value is a count other than one takes the term's plural text.
        [Fact]
        public void ItemCountingMoreThanOneTakesThePluralTerm()
        {
            StartConfigScene();

            Assert.Equal("Lasts 1 turn", Turns("1").Translate());
            Assert.Equal("Lasts 3 turns", Turns("3").Translate());
        }

        static ILocalizable Turns(string value)
        {
            return new SkillI2LocItem("Skill/Turns_Desc", new List<I2LocParamValue> { new I2LocParamValue { Name = "TURN", Value = value } }, null);
        }
    }
}
