/*
 * Prepares a fresh game for testing. It loads the Config and config-UI scenes additively if
 * needed, waits a frame, then starts a new game with default data.
 */
using System.Collections;
using Mechanicus.Config;
using Mechanicus.Game;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

[ShowOdinSerializedPropertiesInInspector]
public class TestSave : MonoBehaviour {
	[ShowInInspector]
	[OdinSerialize]
	public SaveState save {
		// Exposes the live SaveManager state in the Odin inspector.
		get { return SaveManager.Get(); }
	}

	// Use this for initialization
	private IEnumerator Start () {
		if (!SceneManager.GetSceneByName("Config").isLoaded) {
			SceneManager.LoadScene("Config", LoadSceneMode.Additive);
		}

		if (!SceneManager.GetSceneByName(SceneConfig.CONFIG_UI_SCENE_NAME).isLoaded) {
			SceneManager.LoadScene(SceneConfig.CONFIG_UI_SCENE_NAME, LoadSceneMode.Additive);
		}
		
		// LoadScene completes on the next frame, so this wait lets those scenes exist before
		// NewGame runs.
		yield return 0;

		GameNewSaveState.NewGame(GameNewSaveState.Data.Default);
	}
}
