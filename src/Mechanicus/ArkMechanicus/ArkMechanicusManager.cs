/*
 * Runs the hub scene. Its Start coroutine loads the config and UI scenes, initializes each sector
 * under this object and registers debug console commands. It then hides the loading screen and
 * starts the ambience and the looping hub music. UI input stays locked until the scenes have
 * loaded. Sector switching is driven by UIArkMechanicus.OnChangeScene. Static helpers give other
 * code sector lookup and autosaving of the hub data, and static counters kept across entries
 * choose which hub track plays.
 */
using System;
using System.Collections;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Config.Log;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Game;
using Mechanicus.Saves;
using UnityEngine;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.UI.Window;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Utils.Fmod;
using UnityEngine.SceneManagement;

namespace Mechanicus.ArkMechanicus
{
    public class ArkMechanicusManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Start; GetSector dereferences it, so sector lookups only work once Start has run.
        /// </summary>
        private static ArkMechanicusManager instance;

        private bool isTesting;

        /// <summary>
        /// Starts at -1, so the first entry into the hub makes it 0. Together with musicOffset it
        /// selects the hub track in PlayMusicHub.
        /// </summary>
        private static int metaEnterCounter = -1;
        private static int musicOffset;
        
        private IEnumerator Start()
        {
            UIArkMechanicus.IsLocked = true;
            instance = this;
            metaEnterCounter++;
            musicOffset = 0;

            // InitTesting must run before the next line clears the override flag, because it reads
            // that flag.
            InitTesting();

            GameConfig.OVERRIDE_FIRST_LOADED_SCENE = false;

            ZenveVik.Log.Log.Initialize(new LogConfig());

            if (!SceneManager.GetSceneByName("Config").isLoaded)
            {
                SceneManager.LoadScene("Config", LoadSceneMode.Additive);
            }

            if (!SceneManager.GetSceneByName(SceneConfig.CONFIG_UI_SCENE_NAME).isLoaded)
            {
                SceneManager.LoadScene(SceneConfig.CONFIG_UI_SCENE_NAME, LoadSceneMode.Additive);
            }

            // Waiting a frame lets the additively loaded scenes finish loading before the test
            // setup and the meta UI load rely on them.
            yield return 0f;

            if (isTesting)
            {
                GetComponent<ArkMechanicusTest>().Test();
            }

            if (!SceneManager.GetSceneByName(SceneConfig.META_UI_SCENE_NAME).isLoaded)
            {
                string preset = SystemInfo.deviceName;
                switch (preset)
                {
                    case "DEV-WORKSTATION-01":
                        SceneManager.LoadScene(SceneConfig.META_UI_SCENE_NAME, LoadSceneMode.Additive);
                        break;
                    default:
                        SceneManager.LoadScene(SceneConfig.META_UI_SCENE_NAME, LoadSceneMode.Additive);
                        break;
                }
            }

            yield return 0;

            UIArkMechanicus.IsLocked = false;

            SoundLibrary soundLibrary = AssetLibrary.Get<SoundLibrary>();
            if (soundLibrary != null)
            {
                soundLibrary.Bus_Sfx_Master_Reverb.SetVolume(1, 0f);
            }

            // Every sector is first deactivated, one per frame, so none is active when
            // initialization begins.
            IArkMechSector[] mechComp = GetComponentsInChildren<IArkMechSector>(true);
            foreach (IArkMechSector arkMecSector in mechComp)
            {
                arkMecSector.GetGameObject().SetActive(false);
                yield return 0;
            }

            // Each sector is then active only for its Init coroutine and deactivated again,
            // leaving only the mission sector switched on below.
            foreach (IArkMechSector arkMecSector in GetComponentsInChildren<IArkMechSector>(true))
            {
                arkMecSector.GetGameObject().SetActive(true);
                yield return StartCoroutine(arkMecSector.Init());
                yield return 0;
                arkMecSector.GetGameObject().SetActive(false);
                yield return 0;
            }

            GetSector<ArkMechSectorMission>().GetGameObject().SetActive(true);

            yield return 0;

            // These names must match the RemoveCommand calls in OnDestroy.
            ZenveVik.Log.Console.AddCommand("ReportSave", DebugSave);
            ZenveVik.Log.Console.AddCommand("DefaultInfo", GameConfig.ReportDefaultInfo);
            ZenveVik.Log.Console.AddCommand("SaveDataBase", SaveDataBaseObject.GetLogDataBase);
            ZenveVik.Log.Console.AddCommand("GameContext", GameContextSystem.GetLogStringContexts);

            yield return 0;

            UIArkMechanicus.instance.Init();

            yield return 0;

            UILoading.Instance.Hide(0.3f);

            AssetLibrary.Get<ArkSoundLibrary>().ambGeneral.Start(1);
            yield return StartCoroutine(PlayMusic());
        }

        private void OnEnable()
        {
            UIArkMechanicus.OnChangeScene += OnChangeScene;
        }

        private void OnDisable()
        {
            UIArkMechanicus.OnChangeScene -= OnChangeScene;
        }

        private void OnDestroy()
        {
            ZenveVik.Log.Console.RemoveCommand("ReportSave");
            ZenveVik.Log.Console.RemoveCommand("DefaultInfo");
            ZenveVik.Log.Console.RemoveCommand("SaveDataBase");
            ZenveVik.Log.Console.RemoveCommand("GameContext");

            AssetLibrary.Get<ArkSoundLibrary>().ambGeneral.Stop(4f);
            ControllerManager.ClearControllerTypeChangeEvent();
            FmodConfig.StopMusic(3f);
        }

        /// <summary>
        /// Console handler. When a current save exists, it writes a REPORT-type save at the fixed
        /// index -1000. It returns an empty string either way.
        /// </summary>
        private string DebugSave()
        {
            SaveState state = SaveManager.Get();
            if (state == null)
            {
                return string.Empty;
            }

            SaveResult saveResult;
            SaveManager.Save(SaveState.Data.TYPE.REPORT, out saveResult, -1000);

            return string.Empty;
        }

        private void InitTesting()
        {
            // Without a ConfigLibrary the scene is treated as a test run; otherwise the override
            // flag decides.
            if (AssetLibrary.Get<ConfigLibrary>() == null)
            {
                isTesting = true;
                return;
            }

            isTesting = GameConfig.OVERRIDE_FIRST_LOADED_SCENE;
        }

        public static T GetSector<T>() where T : IArkMechSector
        {
            return instance.GetComponentInChildren<T>(true);
        }

        private IEnumerator PlayMusic()
        {
            // The first track starts after a random delay of 2 to 40 seconds, and the AudioSource
            // on this object starts alongside it.
            yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 40f));
            PlayMusicHub();

            GetComponent<AudioSource>().Play();
        }

        private IEnumerator PlayNextMusic()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(35f, 60f));
            PlayMusicHub();
        }

        private void PlayMusicHub()
        {
            // When a track ends, this starts the 35 to 60 second wait and increments musicOffset.
            // The increment lands before the wait finishes, so the next PlayMusicHub sees the new
            // offset.
            Action endAction = () =>
            {
                StartCoroutine(PlayNextMusic());
                musicOffset++;
            };

            // Example: on the second hub entry metaEnterCounter is 1, so with offset 0 y is 1 and
            // musicHub2 plays. After it ends, offset 1 gives y 2 and musicHub plays, then y 3
            // picks musicHub3.
            int y = (metaEnterCounter + musicOffset) % 4;

            if (y == 0 || y == 2)
            {
                FmodConfig.StartMusic(AssetLibrary.Get<ArkSoundLibrary>().musicHub, endAction);
            }
            else if (y == 1)
            {
                FmodConfig.StartMusic(AssetLibrary.Get<ArkSoundLibrary>().musicHub2, endAction);
            }
            else
            {
                FmodConfig.StartMusic(AssetLibrary.Get<ArkSoundLibrary>().musicHub3, endAction);
            }
        }

        private void OnChangeScene(IArkMechWindow window)
        {
            // Without includeInactive only active sectors are found. Each enabled one is left and
            // deactivated before the window's sector is shown.
            IArkMechSector[] mechComp = GetComponentsInChildren<IArkMechSector>();
            foreach (IArkMechSector arkMecSector in mechComp)
            {
                if (arkMecSector.IsEnable())
                {
                    arkMecSector.Leave();
                    arkMecSector.GetGameObject().SetActive(false);
                }
            }

            GameObject obj = window.GetSector().GetGameObject();
            obj.SetActive(true);
            // The camera of the sector being shown is reset to its local origin on every switch.
            obj.GetComponentInChildren<Camera>(true).transform.localPosition = Vector3.zero;
            window.GetSector().Select();
        }

        private void OnApplicationQuit()
        {
            FmodConfig.StopMusic(0f);
        }

        /// <summary>
        /// Nothing happens when there is no current save. Ironman saves go straight to a normal
        /// save of the current state. Otherwise autosaving must be allowed, and the given state (or
        /// SaveManager's autosave state when null) receives dataArk. With writeSave false only that
        /// in-memory state changes; with true it is written at its own index.
        /// </summary>
        public static void AutosaveMeta(SaveState autoSaveState, bool writeSave)
        {
            SaveState saveState = SaveManager.Get();
            if (saveState == null)
            {
                return;
            }

            if (saveState.dataArk.Settings.IronmanMod)
            {
                AutosaveMetaIronMan(writeSave);
                return;
            }

            if (!SaveManager.CanAutoSave())
            {
                return;
            }

            SaveState autoState =
                autoSaveState ?? SaveManager.GetAutosaveState();
            if (autoState == null)
            {
                return;
            }

            autoState.dataArk = saveState.dataArk;

            if (!writeSave)
            {
                return;
            }

            SaveResult saveResult;
            SaveManager.Save(autoState, SaveState.Data.TYPE.AUTOSAVE, out saveResult, autoState.data.index);
        }

        private static void AutosaveMetaIronMan(bool writeSave)
        {
            if (!writeSave)
            {
                return;
            }

            SaveResult saveResult;
            SaveManager.Save(SaveManager.Get(), SaveState.Data.TYPE.NORMAL, out saveResult);
        }
    }
}
