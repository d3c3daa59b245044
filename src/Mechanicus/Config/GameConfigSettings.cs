/*
 * Stores audio, display, post-processing and analytics options in PlayerPrefs and pushes the audio
 * and display options to FMOD and Unity. When its key is absent, each getter writes, saves and
 * returns a default: 1 for volumes, true for flags, and the last listed screen mode for
 * resolution. Setters only write the key and do not call PlayerPrefs.Save; the volume setters also
 * push the new value to their FMOD bus at once. ApplySettings then pushes resolution, fullscreen,
 * vsync and background running to Unity, saves everything pending, forwards the analytics flag and
 * raises OnSettingsApplied.
 */
using System;
using ZenveVik.Platform;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Mechanicus.Config
{
    public static class GameConfigSettings
    {
        private const string VOLUME_MASTER = "Settings_Volume_Master";
        private const string VOLUME_MUSIC = "Settings_Volume_Music";
        private const string VOLUME_SFX = "Settings_Volume_Sfx";

        private const string RESOLUTION_WIDTH = "Settings_Resolution_Width";
        private const string RESOLUTION_HEIGHT = "Settings_Resolution_Height";
        private const string RESOLUTION_REFRESH_RATE = "Settings_Resolution_Refresh_Rate";

        private const string FULLSCREEN = "Settings_Fullscreen";
        private const string VSYNC = "Settings_Vsync";
        private const string RUN_IN_BACKGROUND = "Settings_RunInBackground";

        private const string ANTIALIASING = "Settings_Antialiasing";
        private const string AMBIANTOCCLUSION = "Settings_Ambiant_Occlusion";
        private const string BLOOM = "Settings_Bloom";
        private const string MOTIONBLUR = "Settings_Motion_Blur";
        private const string REFLECTIONS = "Settings_Reflections";

        private const string ANALYTICS = "Settings_Analytics";
        
        /// <summary>
        /// Raised at the end of ApplySettings, after prefs are saved and analytics updated.
        /// Handlers run synchronously inside that call.
        /// </summary>
        public static event Action OnSettingsApplied;

        /// <summary>
        /// Volume on the root FMOD bus; the default of 1 is full unity gain. The setter writes the
        /// key and sets the bus but leaves saving to a later PlayerPrefs.Save, such as the one in
        /// ApplySettings.
        /// </summary>
        public static float VolumeMaster
        {
            get
            {
                if (PlayerPrefs.HasKey (VOLUME_MASTER))
                {
                    return PlayerPrefs.GetFloat (VOLUME_MASTER);
                }
                else
                {
                    PlayerPrefs.SetFloat (VOLUME_MASTER, 1F);
                    PlayerPrefs.Save();
                    return 1F;
                }
            }
            set
            {
                PlayerPrefs.SetFloat (VOLUME_MASTER, value);
                UpdateVolumeMaster (value);
            }
        }

        /// <summary>
        /// Same pattern as VolumeMaster, applied to the Music bus.
        /// </summary>
        public static float VolumeMusic
        {
            get
            {
                if (PlayerPrefs.HasKey (VOLUME_MUSIC))
                {
                    return PlayerPrefs.GetFloat (VOLUME_MUSIC);
                }
                else
                {
                    PlayerPrefs.SetFloat (VOLUME_MUSIC, 1F);
                    PlayerPrefs.Save();
                    return 1F;
                }
            }
            set
            {
                PlayerPrefs.SetFloat (VOLUME_MUSIC, value);
                UpdateVolumeMusic (value);
            }
        }

        /// <summary>
        /// Same pattern as VolumeMaster, applied to the SFX_MASTER bus.
        /// </summary>
        public static float VolumeSfx
        {
            get
            {
                if (PlayerPrefs.HasKey (VOLUME_SFX))
                {
                    return PlayerPrefs.GetFloat (VOLUME_SFX);
                }
                else
                {
                    PlayerPrefs.SetFloat (VOLUME_SFX, 1);
                    PlayerPrefs.Save();
                    return 1F;
                }
            }
            set
            {
                PlayerPrefs.SetFloat (VOLUME_SFX, value);
                UpdateVolumeSfx (value);
            }
        }


        /// <summary>
        /// The setter only records width, height and refresh rate. Nothing changes on screen until
        /// ApplySettings runs, and nothing reaches disk until a PlayerPrefs.Save.
        /// </summary>
        public static Resolution Resolution
        {
            get
            {
                return GetCurrentResolution();
            }
            set
            {
                PlayerPrefs.SetInt (RESOLUTION_WIDTH, value.width);
                PlayerPrefs.SetInt (RESOLUTION_HEIGHT, value.height);
                PlayerPrefs.SetInt (RESOLUTION_REFRESH_RATE, value.refreshRate);
            }
        }

        /// <summary>
        /// When all three keys exist, returns the stored triple as is, without checking it against
        /// Screen.resolutions. If any one key is missing, all three are replaced by the last entry
        /// of Screen.resolutions, which Unity lists from lowest to highest, so a fresh install
        /// starts at the largest mode. For example, with 1280x720 and 1920x1080 listed, 1920x1080
        /// is stored, saved and returned.
        /// </summary>
        private static Resolution GetCurrentResolution()
        {
            Resolution[] resolutions = Screen.resolutions;

            if ( PlayerPrefs.HasKey (RESOLUTION_WIDTH) &&
                 PlayerPrefs.HasKey (RESOLUTION_HEIGHT) &&
                 PlayerPrefs.HasKey (RESOLUTION_REFRESH_RATE)
               )
            {
                return new Resolution()
                {
                    width = PlayerPrefs.GetInt (RESOLUTION_WIDTH),
                    height = PlayerPrefs.GetInt (RESOLUTION_HEIGHT),
                    refreshRate = PlayerPrefs.GetInt (RESOLUTION_REFRESH_RATE)
                };
            }
            else
            {
                Resolution defaultResolution = Screen.resolutions[Screen.resolutions.Length - 1];
                PlayerPrefs.SetInt (RESOLUTION_WIDTH, defaultResolution.width);
                PlayerPrefs.SetInt (RESOLUTION_HEIGHT, defaultResolution.height);
                PlayerPrefs.SetInt (RESOLUTION_REFRESH_RATE, defaultResolution.refreshRate);
                PlayerPrefs.Save();
                return defaultResolution;
            }
        }

        /// <summary>
        /// Defaults to true when unset. ApplySettings passes it as the fullscreen argument of
        /// Screen.SetResolution.
        /// </summary>
        public static bool Fullscreen
        {
            get
            {
                if (PlayerPrefs.HasKey (FULLSCREEN))
                {
                    return PlayerPrefs.GetInt (FULLSCREEN).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (FULLSCREEN, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (FULLSCREEN, value.ToInt());
            }
        }

        /// <summary>
        /// ApplySettings turns this flag's int form into QualitySettings.vSyncCount, where 0 turns
        /// vsync off and 1 waits for every vertical blank. Defaults to true when unset.
        /// </summary>
        public static bool Vsync
        {
            get
            {
                if (PlayerPrefs.HasKey (VSYNC))
                {
                    return PlayerPrefs.GetInt (VSYNC).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (VSYNC, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (VSYNC, value.ToInt());
            }
        }

        /// <summary>
        /// ApplySettings copies this to Application.runInBackground. It defaults to true, so the
        /// game keeps updating when its window loses focus.
        /// </summary>
        public static bool RunInBackground
        {
            get
            {
                if (PlayerPrefs.HasKey (RUN_IN_BACKGROUND))
                {
                    return PlayerPrefs.GetInt (RUN_IN_BACKGROUND).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (RUN_IN_BACKGROUND, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (RUN_IN_BACKGROUND, value.ToInt());
            }
        }

        /// <summary>
        /// The post-processing flags from here through Reflections are only stored and returned by
        /// this class; ApplySettings does not push them anywhere. Each defaults to true when unset.
        /// </summary>
        public static bool Antialiasing
        {
            get
            {
                if (PlayerPrefs.HasKey (ANTIALIASING))
                {
                    return PlayerPrefs.GetInt (ANTIALIASING).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (ANTIALIASING, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (ANTIALIASING, value.ToInt());
            }
        }

        public static bool AmbiantOcclusion
        {
            get
            {
                if (PlayerPrefs.HasKey (AMBIANTOCCLUSION))
                {
                    return PlayerPrefs.GetInt (AMBIANTOCCLUSION).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (AMBIANTOCCLUSION, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (AMBIANTOCCLUSION, value.ToInt());
            }
        }

        public static bool Bloom
        {
            get
            {
                if (PlayerPrefs.HasKey (BLOOM))
                {
                    return PlayerPrefs.GetInt (BLOOM).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (BLOOM, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (BLOOM, value.ToInt());
            }
        }

        public static bool MotionBlur
        {
            get
            {
                if (PlayerPrefs.HasKey (MOTIONBLUR))
                {
                    return PlayerPrefs.GetInt (MOTIONBLUR).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (MOTIONBLUR, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (MOTIONBLUR, value.ToInt());
            }
        }

        public static bool Reflections
        {
            get
            {
                if (PlayerPrefs.HasKey (REFLECTIONS))
                {
                    return PlayerPrefs.GetInt (REFLECTIONS).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (REFLECTIONS, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (REFLECTIONS, value.ToInt());
            }
        }

        /// <summary>
        /// Analytics consent, defaulting to true. It reaches the platform layer only when
        /// ApplySettings calls UpdateAnalytics.
        /// </summary>
        public static bool Analytics
        {
            get
            {
                if (PlayerPrefs.HasKey (ANALYTICS))
                {
                    return PlayerPrefs.GetInt (ANALYTICS).ToBool();
                }
                else
                {
                    PlayerPrefs.SetInt (ANALYTICS, 1);
                    PlayerPrefs.Save();
                    return true;
                }
            }
            set
            {
                PlayerPrefs.SetInt (ANALYTICS, value.ToInt());
            }
        }

        /// <summary>
        /// Does not overwrite any stored value. It applies the current settings, whose getters
        /// store defaults for any missing keys, then pushes all three stored volumes to their
        /// buses.
        /// </summary>
        public static void SetDefaultSettings()
        {
            ApplySettings();
            UpdateVolume();
        }

        public static void ApplySettings()
        {
            // Reading Resolution stores and saves a default screen mode when none is recorded, so
            // the first call on a new install also persists one.
            Resolution resolution = GameConfigSettings.Resolution;

            Screen.SetResolution (resolution.width, Resolution.height, Fullscreen);
            QualitySettings.vSyncCount = Vsync.ToInt();
            Application.runInBackground = RunInBackground;

            // Setters never save, so changes made through them are written to disk here.
            PlayerPrefs.Save();

            UpdateAnalytics();

            // The null check skips the call when nothing has subscribed, since invoking a null
            // event would throw.
            if (OnSettingsApplied != null)
            {
                OnSettingsApplied.Invoke();
            }
        }

        private static void UpdateAnalytics()
        {
            Platform.Get().AnalyticsEnabled(Analytics);
        }
        
        /// <summary>
        /// Calls each updater with no argument, so each one reads its stored volume, writing the
        /// default of 1 first if the key is missing.
        /// </summary>
        private static void UpdateVolume()
        {
            UpdateVolumeMaster();
            UpdateVolumeMusic();
            UpdateVolumeSfx();
        }

        /// <summary>
        /// A given value is used directly, which lets the setter push the new volume without
        /// reading it back. With null, the stored VolumeMaster is read instead. The path Bus:/
        /// names the FMOD root (master) bus.
        /// </summary>
        private static void UpdateVolumeMaster(float? value = null)
        {
            float volume;
            if (value != null)
            {
                volume = value.Value;
            }
            else
            {
                volume = VolumeMaster;
            }

            try
            {
                string path = "Bus:/";
                Bus bus = RuntimeManager.GetBus(path);
                if (bus != null)
                {
                    bus.setVolume(volume);
                }
            }
            catch (System.Exception e)
            {
            }
        }

        /// <summary>
        /// Same flow as UpdateVolumeMaster, for the Music bus. It is public, so callers can push
        /// the stored music volume again.
        /// </summary>
        public static void UpdateVolumeMusic(float? value = null)
        {
            float volume;
            if (value != null)
            {
                volume = value.Value;
            }
            else
            {
                volume = VolumeMusic;
            }

            try
            {
                string path = "Bus:/Music";
                Bus bus = RuntimeManager.GetBus(path);
                if (bus != null)
                {
                    bus.setVolume(volume);
                }
            }
            catch (System.Exception e)
            {
            }
        }

        /// <summary>
        /// Same flow as UpdateVolumeMaster, for the SFX_MASTER bus.
        /// </summary>
        public static void UpdateVolumeSfx(float? value = null)
        {
            float volume;
            if (value != null)
            {
                volume = value.Value;
            }
            else
            {
                volume = VolumeSfx;
            }

            try
            {
                string path = "Bus:/SFX_MASTER";
                Bus bus = RuntimeManager.GetBus(path);
                if (bus != null)
                {
                    bus.setVolume(volume);
                }
            }
            catch (System.Exception e)
            {
            }
        }
        
    }
}
