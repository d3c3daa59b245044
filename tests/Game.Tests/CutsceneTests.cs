/*
 * Plays the introduction sequence and an ending scene through the frame loop, building each scene
 * in code with its root inactive while fields are set, so components wake with their references in
 * place. The constructor loads a short localization table and puts the game in the intro state;
 * Dispose stops the log watch and reloads the full table from streaming assets. Intro builds the
 * story library, the sequence and its clips, recording every clip and story manager in lists the
 * tests poll. Click holds the mouse for one step and validates any open story box, collecting the
 * full text it showed. Private flags such as a clip's started state and the director's pause are
 * read by reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using I2.Loc;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Cutscenes;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Platform;

namespace Game.Tests
{
    /// <summary>
    /// The cutscenes as their scenes hold them: the introduction's sequence and its clips, and the
    /// timelines of the ending scenes, played by the frame loop with the player's clicks and keys.
    /// </summary>
    public class CutsceneTests : EngineTest, System.IDisposable
    {
        /// <summary>
        /// Subscribed from construction, so every error or exception the engine logs during a test
        /// lands in Errors; each test ends by asserting it is empty.
        /// </summary>
        readonly LogWatch log = new LogWatch();

        public CutsceneTests()
        {
            GameContextSystem.Load();
            Platform.Initialize(new Steam(), new SteamConfig());
            // The first test loops until the state turns to meta, and the skip test waits for
            // dungeon, so both must start from intro.
            GameStateConfig.Current = GameStateConfig.intro;
            // Each term here is one the dialogs or clips ask for, which lets the assertions
            // compare against plain English text; CurrentLanguage must match the column header.
            LocalizationManager.LoadSource(
                "Key,Type,Desc,English\n" +
                "Intro/Reditus,Text,,The ship leaves the warp.\n" +
                "Intro/Crew,Text,,Our crew awaits your orders.\n" +
                "Intro/Intro_Leave_Warp_Loc_1,Text,,Eastern Fringe\n" +
                "Intro/Intro_Leave_Warp_Loc_2,Text,,Silva Tenebris\n" +
                "Intro/Intro_Leave_Warp_Loc_3,Text,,Coordinates locked\n" +
                "Ending/Dialog,Text,,The tomb falls silent.\n");
            LocalizationManager.CurrentLanguage = "English";
            new GameObject("Loading").AddComponent<UILoading>();
        }

        void System.IDisposable.Dispose()
        {
            log.Dispose();
            // Reloads the shipped table, so tests run afterwards do not see only the short one
            // loaded above.
            LocalizationManager.LoadSource(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "I2Languages.csv")));
            Dispose();
        }

        [Fact]
        public void IntroductionPlaysItsClipsInOrderAndEndsOnTheShip()
        {
            // A fixed step of 1/20 s: the 3000-frame cap is 150 s of game time, and a click every
            // 10 frames is one every half second.
            Time.captureDeltaTime = 1f / 20f;
            Intro intro = new Intro();
            List<string> started = new List<string>();

            // The player reads each page and each line, clicking on.
            for (int frame = 0; frame < 3000 && GameStateConfig.Current != GameStateConfig.meta; frame++)
            {
                // After each step, a clip whose started flag has turned true is added once, so the
                // list holds the order in which the sequence first started them.
                EngineLoop.Step();
                foreach (MonoBehaviour clip in intro.Clips)
                    if (IsStarted(clip) && !started.Contains(clip.name))
                        started.Add(clip.name);
                // Frame 0 also passes this test, so the first click comes before any reading time.
                if (frame % 10 == 0)
                    intro.Click();
            }

            // TimePassingFirstTime is not in the expected order, so this also requires that clip
            // never to start in this run.
            Assert.Equal(new[] { "WarhammerText", "DialogFaustiniusReditus", "TimePassing", "DialogIntroduiceCharacters", "TravelWarp", "LeaveWarp" }, started);
            Assert.Same(GameStateConfig.meta, GameStateConfig.Current);
            // Said gets its texts from Click; these are the English values of the two terms the
            // library's dialogs hold.
            Assert.Contains("The ship leaves the warp.", intro.Said);
            Assert.Contains("Our crew awaits your orders.", intro.Said);
            Assert.Empty(log.Errors);
        }

        [Fact]
        public void HoldingEscapeSkipsTheIntroductionToTheTutorialMission()
        {
            // A fresh save, whose current deployment is checked below for the tutorial mission the
            // skip sets.
            SaveManager.New();
            Intro intro = new Intro();
            StoryLibrary library = AssetLibrary.Get<StoryLibrary>();
            // The tutorial fields of the library registered by Intro get an empty entity list and
            // a blank dungeon template with its own mission, which the assertion later matches by
            // identity.
            library.tutorialEntities = new List<Mechanicus.Data.Entities.EntityControllableDataBase>();
            library.tutorialDungeon = ScriptableObject.CreateInstance<Mechanicus.Dungeon.Data.Level.DungeonTemplate>();
            library.tutorialDungeon.mission = ScriptableObject.CreateInstance<Mechanicus.Data.Missions.Mission>();
            // Thirty frames let the sequence start before Escape is first pressed.
            EngineLoop.Run(30);

            // A tap shows the prompt while the key is down and hides it once it is let go, but
            // does not skip; a hold of more than a second does.
            CanvasGroup prompt = intro.Clips[0].Wired<CanvasGroup>("skipIntroduction");
            UnityEngine.Input.Press(KeyCode.Escape);
            EngineLoop.Run(30);
            Assert.True(prompt.alpha > 0.2f);
            UnityEngine.Input.Release(KeyCode.Escape);
            EngineLoop.Run(30);
            Assert.Equal(0f, prompt.alpha);
            Assert.Same(GameStateConfig.intro, GameStateConfig.Current);
            UnityEngine.Input.Press(KeyCode.Escape);
            // The second press is never released; RunUntil must report that the dungeon state came
            // within 300 frames.
            Assert.True(EngineLoop.RunUntil(() => GameStateConfig.Current == GameStateConfig.dungeon, 300));

            Assert.Same(library.tutorialDungeon.mission, SaveManager.Get().dataArk.currentDeployment.Mission);
            // Clips[2] is the third clip Intro adds (WarhammerText, TimePassingFirstTime, then
            // DialogFaustiniusReditus), so the skip must leave the first dialog unstarted.
            Assert.False(IsStarted(intro.Clips[2]));
            Assert.Empty(log.Errors);
        }

        [Fact]
        public void EndingTimelinesShowTheDialogTextPlayTheMusicAndHoldTheTimelineForTheStory()
        {
            // Kept inactive until every track and link is in place, so nothing wakes half-filled.
            GameObject scene = new GameObject("Ending");
            scene.SetActive(false);
            UIEndingDialog dialog = DungeonUiScene.Child<UIEndingDialog>(scene, "Dialog");
            TextMeshProUGUI text = DungeonUiScene.Child<TextMeshProUGUI>(dialog.gameObject, "Text");
            text.text = "The tomb falls silent.";
            text.color = Color.white;
            // Link runs after this, filling only the dialog's references still empty and keeping
            // this text.
            dialog.Set("introText", text.gameObject.AddComponent<UIProgressiveFadingText>());
            DungeonUiScene.Link(dialog);
            // The timeline's tracks enable these objects at their time.
            UIEndingDialogTimeline dialogStart = Track<UIEndingDialogTimeline>(scene, "DialogStart", t => t.Set("dialog", dialog));
            UIEndingMusicTimeline music = Track<UIEndingMusicTimeline>(scene, "Music", t => t.Set("musicEvent", "event:/Music/M_Music_Ending"));
            PlayableDirector director = DungeonUiScene.Child<PlayableDirector>(scene, "Director");
            // The first story manager of a fresh Intro, the one made for the Reditus dialog, lends
            // its message box to the ending's story track.
            StoryManager story = new Intro().Stories[0];
            TimelineStory storyTrack = Track<TimelineStory>(scene, "Story", t =>
            {
                t.playableDirector = director;
                t.storyManager = story;
                t.storyDialog = ScriptableObject.CreateInstance<StoryDialog>();
                // One message whose term resolves to the same text the box is checked for after 90
                // frames.
                t.storyDialog.messages.Add(new StoryManager.StoryMessage { name = "Faustinius", text = "Ending/Dialog" });
            });
            story.gameObject.SetActive(true);
            scene.SetActive(true);
            EngineLoop.Run(3);
            // With no track active yet, three frames leave the dialog hidden.
            Assert.False(dialog.gameObject.activeSelf);

            dialogStart.gameObject.SetActive(true);
            music.gameObject.SetActive(true);
            EngineLoop.Run(150);
            Assert.True(dialog.gameObject.activeSelf);
            Assert.Equal(Color.white, text.color);
            // Reads the music track's private event instance by reflection and requires it to be
            // playing.
            Assert.True(((ZenveVik.Utils.Fmod.FmodEventInstance) typeof(UIEndingMusicTimeline).GetField("evtInstance", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(music)).IsPlaying());

            storyTrack.gameObject.SetActive(true);
            // Checked with no step in between: activating the story track must pause the director
            // at once.
            Assert.True(Paused(director));
            EngineLoop.Run(90);
            UIStoryMessage box = story.GetComponentInChildren<UIStoryMessage>(true);
            Assert.Equal("The tomb falls silent.", box.text.Wired<string>("fullText"));
            // At most four validations 30 frames apart, stopping early once the story is over;
            // afterwards the director must run again.
            for (int i = 0; i < 4 && story.InProgress(); i++)
            {
                story.Validate();
                EngineLoop.Run(30);
            }
            Assert.False(Paused(director));
            Assert.Empty(log.Errors);
        }

        /// <summary>
        /// Parents the object inactive and fills the component before anything activates it, so it
        /// only wakes when the test switches it on.
        /// </summary>
        static T Track<T>(GameObject scene, string name, System.Action<T> fill) where T : MonoBehaviour
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            go.transform.SetParent(scene.transform, false);
            T track = go.AddComponent<T>();
            fill(track);
            return track;
        }

        static bool Paused(PlayableDirector director)
        {
            return (bool) typeof(PlayableDirector).GetField("paused", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(director);
        }

        /// <summary>
        /// Reads the flag declared on SequenceClip&lt;IntroSequence&gt;; every clip passed must
        /// derive from that type for the field lookup to apply.
        /// </summary>
        static bool IsStarted(MonoBehaviour clip)
        {
            return (bool) typeof(SequenceClip<IntroSequence>).GetField("isStarted", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(clip);
        }

        /// <summary>
        /// The introduction scene: its sequence, each clip on an object of its own with its panels,
        /// texts and story boxes, and the story library with the two dialogs.
        /// </summary>
        sealed class Intro
        {
            /// <summary>
            /// Clips and Stories keep the order in which Clip and Story were called, which the
            /// tests index by; Said keeps each full text once.
            /// </summary>
            public readonly IntroSequence Sequence;
            public readonly List<MonoBehaviour> Clips = new List<MonoBehaviour>();
            public readonly List<StoryManager> Stories = new List<StoryManager>();
            public readonly List<string> Said = new List<string>();

            public Intro()
            {
                GameObject libraryObject = new GameObject("StoryLibrary");
                StoryLibrary library = libraryObject.AddComponent<StoryLibrary>();
                library.introDialogFaustiniusReditus = Dialog("Intro/Reditus");
                library.introDialogIntroduiceCharacters = Dialog("Intro/Crew");
                // Registered so that the skip test can fetch this same library back with
                // AssetLibrary.Get.
                AssetLibrary.Register(library);

                GameObject root = new GameObject("IntroSequence");
                // Inactive until every clip is filled and linked, then woken in one go at the end.
                root.SetActive(false);
                Camera uiCamera = DungeonUiScene.Child<Camera>(root, "UICamera");
                uiCamera.gameObject.AddComponent<AmplifyBloom.AmplifyBloomEffect>();
                Sequence = root.AddComponent<IntroSequence>();
                Sequence.uiCamera = uiCamera;
                // Sequence fields are set by name; each Clip call appends to Clips as it runs,
                // fixing the indexes used by the tests.
                Sequence
                    .Set("warhammerText", Clip<IntroWarhammerText1>(root, "WarhammerText", c => c
                        .Set("w40kIntro1", Page(c.gameObject, "Page1"))
                        .Set("w40kIntro2", Page(c.gameObject, "Page2"))
                        .Set("w40kIntro3", Page(c.gameObject, "Page3"))))
                    .Set("timePassingFirstTime", Clip<IntroTimePassingFirstTime>(root, "TimePassingFirstTime"))
                    .Set("dialogFaustiniusReditus", Clip<IntroDialogFaustiniusReditus>(root, "DialogFaustiniusReditus", c => c
                        .Set("storyManager", Story(c.gameObject))))
                    .Set("timePassing", Clip<IntroTimePassing>(root, "TimePassing"))
                    .Set("dialogIntroduiceCharacters", Clip<IntroDialogIntroduiceCharacters>(root, "DialogIntroduiceCharacters", c =>
                    {
                        c.txtThesak = DungeonUiScene.Child<TextMeshProUGUI>(c.gameObject, "Thesak");
                        MeshRenderer planet = DungeonUiScene.Child<MeshRenderer>(c.gameObject, "Planet");
                        planet.material = new Material(Shader.Find("UI/Planet"));
                        c.Set("planetUI", planet).Set("storyManager", Story(c.gameObject));
                    }))
                    .Set("travelWarp", Clip<IntroTravelWarp>(root, "TravelWarp", c => c.Set("trLogContainers", Logs(c.gameObject, 17))))
                    .Set("leaveWarp", Clip<IntroLeaveWarp>(root, "LeaveWarp", c => c
                        .Set("txtAnimated1", Typed(c.gameObject, "Location1"))
                        .Set("txtAnimated2", Typed(c.gameObject, "Location2"))
                        .Set("txtAnimated3", Typed(c.gameObject, "Location3"))));
                root.SetActive(true);
            }

            /// <summary>
            /// A left click, and a click on the continue button of a story box that is open.
            /// </summary>
            public void Click()
            {
                // The button is down for exactly one step, then released before the story boxes
                // are validated.
                UnityEngine.Input.Press(KeyCode.Mouse0);
                EngineLoop.Step();
                UnityEngine.Input.Release(KeyCode.Mouse0);
                foreach (StoryManager story in Stories)
                    if (story.gameObject.activeInHierarchy && story.InProgress())
                    {
                        UIStoryMessage box = story.GetComponentInChildren<UIStoryMessage>(true);
                        string shown = box.text.GetComponent<TextMeshProUGUI>().text;
                        story.Validate();
                        // Read after Validate, so it is the text the box holds once the click has
                        // been handled; empty or repeated texts are skipped.
                        string full = box.text.Wired<string>("fullText");
                        if (!string.IsNullOrEmpty(full) && !Said.Contains(full))
                            Said.Add(full);
                    }
            }

            T Clip<T>(GameObject root, string name, System.Action<T> fill = null) where T : MonoBehaviour
            {
                // The fill runs before Link, so Link keeps the references the fill set and only
                // adds children for the rest.
                T clip = DungeonUiScene.Child<T>(root, name);
                fill?.Invoke(clip);
                DungeonUiScene.Link(clip);
                Clips.Add(clip);
                return clip;
            }

            StoryManager Story(GameObject parent)
            {
                StoryManager story = DungeonUiScene.Child<StoryManager>(parent, "StoryManager");
                UIStoryMessage box = DungeonUiScene.Child<UIStoryMessage>(story.gameObject, "StoryMessage");
                box.text = Typed(box.gameObject, "Text");
                box.txtContinue = DungeonUiScene.Child<TextMeshProUGUI>(box.gameObject, "Continue").gameObject.AddComponent<CanvasGroup>();
                DungeonUiScene.Link(box);
                // A blank message config; Link then gives the manager objects for its remaining
                // empty references.
                story.Set("uiStoryMessage", box).Set("config", ScriptableObject.CreateInstance<StoryMessageConfig>());
                DungeonUiScene.Link(story);
                Stories.Add(story);
                return story;
            }

            static UIArkMechProgressiveTextMeshPro Typed(GameObject parent, string name)
            {
                TextMeshProUGUI text = DungeonUiScene.Child<TextMeshProUGUI>(parent, name);
                return text.gameObject.AddComponent<UIArkMechProgressiveTextMeshPro>();
            }

            static IntroductionText Page(GameObject parent, string name)
            {
                IntroductionText page = DungeonUiScene.Child<IntroductionText>(parent, name);
                // A 0.2 s fade; at 100 characters a second the 21-character page text types out in
                // about 0.21 s, and onEnd gets an event of its own.
                page.fader = page.gameObject.AddComponent<UIFadeEffect>().Set("duration", 0.2f);
                TextMeshProUGUI text = DungeonUiScene.Child<TextMeshProUGUI>(page.gameObject, "Text");
                text.text = "In the grim darkness.";
                page.introText = text.gameObject.AddComponent<UIProgressiveFadingText>();
                page.introText.characterPerSecond = 100;
                page.introText.fadeTime = 0.2f;
                page.introText.onEnd = new UnityEngine.Events.UnityEvent();
                return page;
            }

            /// <summary>
            /// Makes count children named Log0 onward (Log0 to Log16 for 17), each with a Text
            /// child, in the order the list returns them.
            /// </summary>
            static List<Transform> Logs(GameObject parent, int count)
            {
                List<Transform> logs = new List<Transform>();
                for (int i = 0; i < count; i++)
                {
                    Transform log = DungeonUiScene.Child<RectTransform>(parent, "Log" + i);
                    DungeonUiScene.Child<TextMeshProUGUI>(log.gameObject, "Text");
                    logs.Add(log);
                }
                return logs;
            }

            /// <summary>
            /// A one-message dialog whose text is a localization term, which the story box resolves
            /// through the table loaded by the constructor.
            /// </summary>
            static StoryDialog Dialog(string term)
            {
                StoryDialog dialog = ScriptableObject.CreateInstance<StoryDialog>();
                dialog.messages.Add(new StoryManager.StoryMessage { name = "Scaevola", text = term });
                return dialog;
            }
        }
    }
}
