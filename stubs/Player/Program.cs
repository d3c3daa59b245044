// Stand-in for the engine player: loads the first scene, "Initialize", the way the engine would — the
// start-up object holding Mechanicus.Game.GameInitialize (kept across scene loads) and the logo and video
// components its serialized fields point at — then runs the frame loop. The scenes that the start-up sequence loads
// (Config, ConfigUI, MainMenu) are not written: of their contents only the loading screen, which the
// sequence itself drives, is created. The logo duration and the video are blank placeholders.
// Usage: dotnet run --project stubs/Player [frames]   (ends on Application.Quit, or after that many frames)
using System;
using System.Reflection;
using Mechanicus.Config;
using Mechanicus.Dungeon.UI;
using Mechanicus.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Player
{
	public static class Program
	{
		private const float LOGO_DURATION = 2f;
		private const double VIDEO_LENGTH = 3.0;

		public static int Main(string[] args)
		{
			int frames = args.Length > 0 ? int.Parse(args[0]) : 0;

			SceneManager.sceneLoaded += OnSceneLoaded;
			SceneManager.LoadScene("Initialize");
			CreateInitialize();

			int frame = 0;
			while (!Application.QuitRequested && (frames <= 0 || frame < frames))
			{
				EngineLoop.Step();
				frame++;
			}
			Debug.Log("Player stopped after " + frame + " frames");
			return 0;
		}

		private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			Debug.Log("Scene loaded: " + scene.name);
			if (scene.name == SceneConfig.CONFIG_UI_SCENE_NAME)
				CreateLoadingScreen(scene);
		}

		/// <summary>
		/// The Initialize scene: the screens of the logo and the video, and the start-up object, kept
		/// across scene loads: it runs the store platform for the whole game and shuts it down when
		/// it is destroyed.
		/// </summary>
		private static void CreateInitialize()
		{
			GameObject screens = new GameObject("InitializeScreens");
			GameObject root = new GameObject("GameInitialize");
			root.SetActive(false);
			UnityEngine.Object.DontDestroyOnLoad(root);

			GameInitializeLogo logo = screens.AddComponent<GameInitializeLogo>();
			Set(logo, "container", NewScreen(screens, "Logo").AddComponent<CanvasGroup>());
			Set(logo, "skip", NewChild(screens, "LogoSkip").AddComponent<CanvasGroup>());
			Set(logo, "duration", LOGO_DURATION);

			GameInitializeVideo video = screens.AddComponent<GameInitializeVideo>();
			GameObject videoContainer = NewScreen(screens, "Video");
			GameObject videoScreen = NewChild(videoContainer, "VideoPlayer");
			videoScreen.AddComponent<RawImage>();
			videoScreen.AddComponent<AudioSource>();
			VideoClip clip = new VideoClip { name = "Intro", length = VIDEO_LENGTH };
			Set(video, "container", videoContainer);
			Set(video, "skip", NewChild(screens, "VideoSkip").AddComponent<CanvasGroup>());
			Set(video, "videoPlayer", videoScreen.AddComponent<VideoPlayer>());
			Set(video, "videoDefault", clip);
			Set(video, "videoLinux", clip);
			Set(video, "blackFade", NewChild(screens, "BlackFade").AddComponent<Image>());

			GameInitialize initialize = root.AddComponent<GameInitialize>();
			Set(initialize, "logo", logo);
			Set(initialize, "video", video);

			root.SetActive(true);
		}

		/// <summary>
		/// The loading screen of the ConfigUI scene, which takes the game from one scene to the next.
		/// </summary>
		private static void CreateLoadingScreen(Scene configUI)
		{
			GameObject loading = new GameObject("UILoading");
			SceneManager.MoveGameObjectToScene(loading, configUI);
			loading.SetActive(false);
			loading.AddComponent<CanvasGroup>();
			loading.AddComponent<UILoading>();
			loading.SetActive(true);
		}

		private static GameObject NewChild(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		/// <summary>
		/// A screen of the start-up sequence, hidden until the sequence shows it; the log tells when.
		/// </summary>
		private static GameObject NewScreen(GameObject parent, string name)
		{
			GameObject screen = NewChild(parent, name);
			screen.SetActive(false);
			screen.AddComponent<ScreenLog>();
			return screen;
		}

		private sealed class ScreenLog : MonoBehaviour
		{
			private void OnEnable()
			{
				Debug.Log(name + " screen shown");
			}

			private void OnDisable()
			{
				Debug.Log(name + " screen hidden");
			}
		}

		private static void Set(object target, string field, object value)
		{
			FieldInfo info = null;
			for (Type type = target.GetType(); info == null && type != null; type = type.BaseType)
				info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			info.SetValue(target, value);
		}
	}
}
