using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace Mechanicus.Config
{
	/// <summary>
	/// Define a set of scene configuration
	/// </summary>
	public static class GameStateConfig
	{
		/// <summary>
		/// The current game state
		/// </summary>
		static State current;

		/// <summary>
		/// The main menu game state
		/// </summary>
		public static State mainMenu = new State(new string[] { SceneConfig.MAIN_MENU_SCENE_NAME },
												 new string[] { SceneConfig.MAIN_MENU_SCENE_NAME },
												 SceneConfig.MAIN_MENU_SCENE_NAME,
												 null);
		/// <summary>
		/// The introduction game state
		/// </summary>
		public static State intro = new State(new string[] { SceneConfig.CUTSCENE_01 },
											  new string[] { SceneConfig.CUTSCENE_01 },
											  SceneConfig.CUTSCENE_01,
											  null);

		/// <summary>
		/// The meta game state
		/// </summary>
		public static State meta = new State(new string[] { SceneConfig.META_UI_SCENE_NAME, "ArkGlobal" },
											 new string[] { "ArkGlobal" },
											 "ArkGlobal",
											 null,
											 false);
											 
		/// <summary>
		/// The dungeon game state
		/// </summary>
		public static State dungeon = new State(new string[]
												{
											 		"Exploration",
													SceneConfig.DUNGEON_UI_SCENE_NAME,
                                                    "BattleConfig"
                                                },
												new string[] { "Exploration" },
												"Exploration",
												GetDungeonAdditionalUnloadScenes);

        /// <summary>
        /// The game state for ending when the player loses against Sarzegon
        /// </summary>
        public static State endingDefeat = new State(new string[] { "Ending_Illustration_Szaregon_Victorious" },
                                                     new string[] { "Ending_Illustration_Szaregon_Victorious" },
                                                     "Ending_Illustration_Szaregon_Victorious",
                                                     null);

		/// <summary>
		/// The game state for ending when the player wins against Sarzegon
		/// </summary>
		public static State endingVictory = new State(new string[] { "Ending_Illustration_Szaregon_Defeated" },
													  new string[] { "Ending_Illustration_Szaregon_Defeated" },
													  "Ending_Illustration_Szaregon_Defeated",
													  null);

        /// <summary>
        /// The game state for ending when the player wins against Sarzegon and the DLC Scaevola is bought
        /// </summary>
        public static State endingVictoryScaevola = new State(new string[] { "Ending_Illustration_Scaevola_Victorious" },
                                                              new string[] { "Ending_Illustration_Scaevola_Victorious" },
                                                              "Ending_Illustration_Scaevola_Victorious",
                                                              null);

		/// <summary>
		/// The game state for ending when the player wins against Sarzegon and the DLC Videx is bought
		/// </summary>
		public static State endingVictoryVidex = new State(new string[] { "Ending_Illustration_Videx_Victorious" },
														   new string[] { "Ending_Illustration_Videx_Victorious" },
														   "Ending_Illustration_Videx_Victorious",
														   null);

        /// <summary>
        /// The game state for ending when the player wins against Sarzegon and the DLC Heretek is bought
        /// </summary>
        public static State endingVictoryDlcHeretek = new State(new string[] { "Ending_Illustration_ArkMechanicus" },
                                                                new string[] { "Ending_Illustration_ArkMechanicus" },
                                                                "Ending_Illustration_ArkMechanicus",
                                                                null);

		/// <summary>
		/// Recovers all the additional scenes to recover when unloading the Dungeon
		/// </summary>
		/// <returns>The additional dungeon scenes</returns>
		static IEnumerable<string> GetDungeonAdditionalUnloadScenes()
        {
			// Outside a battle no extra scene is added, so leaving the dungeon unloads only the
			// scenes listed in the dungeon state.
			if (!Mechanicus.Dungeon.Data.Level.BattleManager.InBattle())
			{
				yield break;
			}

			// During a battle the scene holding the battle room is unloaded too. Its name is read
			// when the unload list is enumerated, not when the state is built.
			yield return Mechanicus.Dungeon.Data.Level.BattleManager.room.gameObject.scene.name;
        }

        /// <summary>
        /// Gets the current game state
        /// </summary>
        public static State Current
		{
			get
			{
				// Falls back to the main menu state until a state is assigned, so Current never
				// returns null unless null is assigned afterwards.
				if (current == null)
				{
					current = mainMenu;
				}
				return current;
			}
			set
			{
				current = value;
			}
		}

		/// <summary>
		/// Checks if the player is in meta
		/// </summary>
		/// <returns>True if the player is in mets game state, otherwise false</returns>
		public static bool InMeta()
		{
			// This compares references, so only the shared meta instance counts. A new State built
			// with the same scene lists would not match.
			if (Current == meta)
				return true;

			return false;
		}

		/// <summary>
		/// Represent a game state with its associated scene configuration
		/// </summary>
		public class State
		{
			/// <summary>
			/// The arrays are kept as given, so a caller that changes an array later also changes
			/// this state's scene lists.
			/// </summary>
			string[] unloadScenes;
			string[] loadScenes;
			string activeScene;
			/// <summary>
			/// May be null. It is called anew on every enumeration of GetUnloadScenes, so its
			/// result can change with the game situation.
			/// </summary>
			Func<IEnumerable<string>> unloadAdditionalScenes;
			/// <summary>
			/// Defaults to true. The meta state passes false, so its loading screen has to be
			/// closed by other code.
			/// </summary>
			bool automaticalyHideLoading;
			/// <summary>
			/// Defaults to zero frames. No shown state passes another value.
			/// </summary>
			int nbWaitFrameAfterLoading;

			/// <summary>
			/// Constructor method
			/// </summary>
			/// <param name="unloadScenes">The scenes that must be unloaded</param>
			/// <param name="loadScenes">The scenes that must be loaded</param>
			/// <param name="activeScene">The scene to active as the main scene</param>
			/// <param name="unloadAdditionalScenes">A function that provides the additional scenes to unload</param>
			/// <param name="automaticalyHideLoading">True to automaticaly dispose the loading screen if exist</param>
			/// <param name="nbWaitFrameAfterLoading">Number of frames to wait after the loading of the scene</param>
			public State(string[] unloadScenes, string[] loadScenes, string activeScene, Func<IEnumerable<string>> unloadAdditionalScenes,
						 bool automaticalyHideLoading = true, int nbWaitFrameAfterLoading = 0)
			{
				// A null unload or load array is accepted here and only throws when
				// GetUnloadScenes or GetLoadScenes is enumerated.
				this.unloadScenes = unloadScenes;
				this.loadScenes = loadScenes;
				this.activeScene = activeScene;
				this.unloadAdditionalScenes = unloadAdditionalScenes;
				this.automaticalyHideLoading = automaticalyHideLoading;
				this.nbWaitFrameAfterLoading = nbWaitFrameAfterLoading;
			}

			/// <summary>
			/// Gets the scenes to unload
			/// </summary>
			/// <returns>The scenes to unload</returns>
			public IEnumerable<string> GetUnloadScenes()
			{
				// Fixed scenes come first and the dynamic ones after them, so a caller that
				// unloads in order handles the listed scenes before the battle room scene.
				foreach (var scene in this.unloadScenes)
				{
					yield return scene;
				}

				// A null provider is skipped, so states without extra scenes pass null instead of
				// an empty function.
				if (this.unloadAdditionalScenes != null)
				{
					// This is deferred like the rest of the iterator. The provider runs only when
					// enumeration reaches this point, and runs again on each new enumeration.
					foreach (var scene in this.unloadAdditionalScenes())
					{
						yield return scene;
					}
				}
			}

			/// <summary>
			/// Gets the scenes to load
			/// </summary>
			/// <returns>The scenes to load</returns>
			public IEnumerable<string> GetLoadScenes()
			{
				// This yields the items one at a time instead of returning the array, so callers
				// cannot cast the result and change the stored list.
				foreach (var scene in this.loadScenes)
					yield return scene;
			}

			/// <summary>
			/// Gets the scene to set as the main scene active
			/// </summary>
			/// <returns>The scene to set as the main scene active</returns>
			public string GetActiveScene()
			{
				return activeScene;
			}

			/// <summary>
			/// Checks if the loading screen can be automaticaly disposed
			/// </summary>
			/// <returns>True if the loading screen can be automaticaly disposed, otherwise false</returns>
			public bool AutomaticallyHideLoadingScreen()
			{
				return automaticalyHideLoading;
			}

			/// <summary>
			/// Gets the number of frame to wait after the loading of scenes
			/// </summary>
			/// <returns>The number of frame to wait after the loading of scenes</returns>
			public int GetNbWaitFrameAfterLoading()
			{
				return nbWaitFrameAfterLoading;
			}
		}
	}
}
