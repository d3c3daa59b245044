// Stand-in for the I2 Localization manager (I2.Loc): the current language, term lookup in the language source
// (StreamingAssets/I2Languages.csv, or a text given to LoadSource), {[NAME]} parameters and re-localizing the Localize components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string SourceFileName = "I2Languages.csv";

        static LanguageSourceCsv source;
        // The streamingAssetsPath whose file was last looked for, so a missing file is not looked for on every call.
        static string triedSourceFolder;
        static string currentLanguage = string.Empty;

        static readonly List<ILocalizationParamsManager> paramManagers = new List<ILocalizationParamsManager>();
        static readonly List<Localize> activeLocalizes = new List<Localize>();

        /// <summary>The global parameter sources asked, in order, for each {[NAME]} of a translation.</summary>
        public static List<ILocalizationParamsManager> ParamManagers
        {
            get { return paramManagers; }
        }

        /// <summary>
        /// The language texts are given in: a column name of the source, the first column until one is chosen.
        /// Setting a language the source has switches to it and re-localizes the enabled Localize components; a
        /// language the source lacks leaves the current one (while no source is loaded at all the name is kept).
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                EnsureSource();
                return currentLanguage;
            }
            set
            {
                EnsureSource();
                string language;
                if (source == null || source.Languages.Count == 0)
                {
                    language = value ?? string.Empty;
                }
                else
                {
                    int index = source.IndexOfLanguage(value);
                    if (index < 0)
                    {
                        Debug.LogWarning("Localization: the language source has no language \"" + value + "\"; the language stays " + currentLanguage + ".");
                        return;
                    }
                    language = source.Languages[index];
                }
                Debug.Log("Localization: language " + language);
                if (language == currentLanguage)
                    return;
                currentLanguage = language;
                LocalizeAll(false);
            }
        }

        /// <summary>
        /// Replaces the language source by the given CSV text. The current language is kept when the new source has
        /// it, else the source's first language is taken; every enabled Localize component is then re-localized.
        /// </summary>
        public static void LoadSource(string csvText)
        {
            source = LanguageSourceCsv.Parse(csvText);
            SelectLanguageOfSource();
            LocalizeAll(true);
        }

        /// <summary>
        /// The term's text in the current language (or overrideLanguage), with its parameters applied when asked.
        /// A term the source lacks, or whose text is empty in that language, gives null.
        /// </summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            // None of the game's languages is written right to left, so the RTL arguments change nothing here.
            EnsureSource();
            if (source == null || string.IsNullOrEmpty(Term))
                return null;
            string language = string.IsNullOrEmpty(overrideLanguage) ? currentLanguage : overrideLanguage;
            string translation = source.GetText(Term, language);
            if (translation != null && applyParameters)
                ApplyLocalizationParams(ref translation, localParametersRoot);
            return translation;
        }

        /// <summary>
        /// Replaces each {[NAME]} in the text by the value of the first parameter source that knows NAME: the
        /// ILocalizationParamsManager components of localParametersRoot first, then ParamManagers in order.
        /// A name no source knows stays as written.
        /// </summary>
        public static void ApplyLocalizationParams(ref string translation, GameObject localParametersRoot = null)
        {
            if (string.IsNullOrEmpty(translation) || translation.IndexOf("{[", StringComparison.Ordinal) < 0)
                return;

            ILocalizationParamsManager[] localManagers = localParametersRoot != null
                ? localParametersRoot.GetComponents<ILocalizationParamsManager>()
                : new ILocalizationParamsManager[0];

            StringBuilder result = new StringBuilder(translation.Length);
            int position = 0;
            while (position < translation.Length)
            {
                int start = translation.IndexOf("{[", position, StringComparison.Ordinal);
                if (start < 0)
                    break;
                int end = translation.IndexOf("]}", start + 2, StringComparison.Ordinal);
                if (end < 0)
                    break;
                string name = translation.Substring(start + 2, end - start - 2);
                string value = GetParameterValue(name, localManagers);
                result.Append(translation, position, start - position);
                if (value != null)
                    result.Append(value);
                else
                    result.Append(translation, start, end + 2 - start);
                position = end + 2;
            }
            result.Append(translation, position, translation.Length - position);
            translation = result.ToString();
        }

        /// <summary>
        /// Re-localizes every enabled Localize component: with force each one rewrites its text, else only those last
        /// localized in another language.
        /// </summary>
        public static void LocalizeAll(bool force = false)
        {
            foreach (Localize localize in activeLocalizes.ToArray())
            {
                if (localize != null && localize.isActiveAndEnabled)
                    localize.OnLocalize(force);
            }
        }

        internal static void Register(Localize localize)
        {
            if (!activeLocalizes.Contains(localize))
                activeLocalizes.Add(localize);
        }

        internal static void Unregister(Localize localize)
        {
            activeLocalizes.Remove(localize);
        }

        static string GetParameterValue(string name, ILocalizationParamsManager[] localManagers)
        {
            foreach (ILocalizationParamsManager manager in localManagers)
            {
                string value = manager.GetParameterValue(name);
                if (value != null)
                    return value;
            }
            foreach (ILocalizationParamsManager manager in paramManagers.ToArray())
            {
                if (manager == null)
                    continue;
                string value = manager.GetParameterValue(name);
                if (value != null)
                    return value;
            }
            return null;
        }

        // Loads StreamingAssets/I2Languages.csv the first time a source is needed, unless LoadSource gave one.
        static void EnsureSource()
        {
            if (source != null)
                return;
            string folder = Application.streamingAssetsPath;
            if (folder == triedSourceFolder)
                return;
            triedSourceFolder = folder;
            string path = Path.Combine(folder, SourceFileName);
            if (!File.Exists(path))
                return;
            source = LanguageSourceCsv.Parse(File.ReadAllText(path));
            SelectLanguageOfSource();
        }

        static void SelectLanguageOfSource()
        {
            if (source.Languages.Count == 0)
                return;
            int index = source.IndexOfLanguage(currentLanguage);
            currentLanguage = source.Languages[index >= 0 ? index : 0];
        }
    }
}
