// Stand-in for the engine's Application (UnityEngine): data paths from GAME_DATA_PATH, the system language, Quit.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Func<bool> wantsToQuit;

        /// <summary>Set once Quit has been called; the Player ends its frame loop on it.</summary>
        public static bool QuitRequested { get; private set; }

        public static int ExitCode { get; private set; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }

        /// <summary>
        /// Read from GAME_DATA_PATH, else a .game-data folder in the user's home, and created on
        /// each read; Unity derives it from company and product names.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The executable's folder here; a Unity Windows player returns its &lt;name&gt;_Data
        /// folder instead.
        /// </summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>The system language: GAME_SYSTEM_LANGUAGE (a SystemLanguage name) where set, else the process's UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string forced = Environment.GetEnvironmentVariable("GAME_SYSTEM_LANGUAGE");
                if (!string.IsNullOrEmpty(forced) && Enum.TryParse(forced, true, out SystemLanguage language))
                    return language;
                return FromCulture(CultureInfo.CurrentUICulture);
            }
        }

        static SystemLanguage FromCulture(CultureInfo culture)
        {
            if (culture.Name == "zh-TW" || culture.Name == "zh-HK" || culture.Name.StartsWith("zh-Hant"))
                return SystemLanguage.ChineseTraditional;
            if (culture.TwoLetterISOLanguageName == "zh")
                return SystemLanguage.ChineseSimplified;
            string english = culture.TwoLetterISOLanguageName == "iv" ? "English" : new CultureInfo(culture.TwoLetterISOLanguageName).EnglishName;
            return Enum.TryParse(english, true, out SystemLanguage language) ? language : SystemLanguage.English;
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool runInBackground { get; set; }

        /// <summary>
        /// Only logs the address; Unity opens it in the system's default handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            Quit(0);
        }

        /// <summary>
        /// Once no wantsToQuit handler refuses, this only flags the request and exit code for the
        /// frame loop; Unity closes the player itself.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (wantsToQuit != null)
                foreach (Func<bool> ask in wantsToQuit.GetInvocationList())
                    if (!ask())
                        return;
            Debug.Log("Application.Quit");
            QuitRequested = true;
            ExitCode = exitCode;
            quitting?.Invoke();
            PlayerPrefs.Save();
        }

        internal static void ResetQuit()
        {
            QuitRequested = false;
            ExitCode = 0;
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hugarian = Hungarian
    }
}
