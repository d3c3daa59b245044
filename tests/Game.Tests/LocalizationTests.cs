/*
 * Loads a two-term CSV source into the static I2 LocalizationManager. It checks that
 * ScriptLocalization terms, plain and formatted, follow CurrentLanguage.
 */
using System;
using System.IO;
using I2.Loc;
using UnityEngine;
using Xunit;
using ZenveVik.Utils.I2Localization;

namespace Game.Tests
{
    public class LocalizationTests : EngineTest, IDisposable
    {
        // The language manager is static: each test leaves it with the source the game ships, in English.
        void IDisposable.Dispose()
        {
            LocalizationManager.LoadSource(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "I2Languages.csv")));
            LocalizationManager.CurrentLanguage = "English";
            Dispose();
        }

        [Fact]
        public void ScriptLocalizationTermsFollowTheCurrentLanguage()
        {
            // Columns are Key, Type and Desc, then one per language; a key such as
            // UI/ClickToContinue is read back as ScriptLocalization.UI.ClickToContinue.
            LocalizationManager.LoadSource(
                "Key,Type,Desc,English,French\n" +
                "UI/ClickToContinue,Text,,Click to continue,Cliquez pour continuer\n" +
                "Effects/HUD_Gain_Damage,Text,,+{0} damage,+{0} dégâts\n");
            LocalizationManager.CurrentLanguage = "English";

            Assert.Equal("Click to continue", ScriptLocalization.UI.ClickToContinue);
            // Format fills {0} with 3, so "+{0} damage" becomes "+3 damage".
            Assert.Equal("+3 damage", I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Damage, 3));

            LocalizationManager.CurrentLanguage = "French";

            Assert.Equal("Cliquez pour continuer", ScriptLocalization.UI.ClickToContinue);
            Assert.Equal("+3 dégâts", I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Damage, 3));
        }
    }
}
