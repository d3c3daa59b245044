using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.Fmod;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus
{
	/// <summary>
	/// Starts the tutorial mission, either at the end of the hub introduction or straight from a
	/// skipped introduction cutscene.
	/// </summary>
	public class TutoLauncher : MonoBehaviour
	{
		/// <summary>
		/// Deploys the tutorial units, built fresh from their base assets, with no canticle, into
		/// the tutorial dungeon. Callers reset the game contexts first.
		/// </summary>
		public static void LaunchDeploy()
		{
			StoryLibrary storyLibrary = AssetLibrary.Get<StoryLibrary>();
			var dataArk = SaveManager.Get().dataArk;

			List<EntityData> entities = new List<EntityData>();
			foreach (EntityControllableDataBase baseData in storyLibrary.tutorialEntities)
			{
				entities.Add(EntityData.Create(baseData));
			}

			Deployment deployment = new Deployment(entities, new List<Canticle>(), storyLibrary.tutorialDungeon.mission);
			deployment.awakeGauge = new DungeonAwakeGauge();
			dataArk.currentDeployment = deployment;

			// The hub introduction counts as seen from here on, so coming back from the mission
			// goes to the tutorial return instead of playing the introduction again. A skipped
			// cutscene also skipped the hub dialog that unlocks the first sector.
			dataArk.story.EndIntroTutorial();
			var firstSector = AssetLibrary.Get<MechanicusLibrary>().agrolekhSector;
			if (!dataArk.story.GetUnlockedSectors().Contains(firstSector))
			{
				dataArk.story.AddUnlockedSector(firstSector);
			}

			FmodConfig.StopMusic(3f);
			UILoading.Instance.GoTo(GameStateConfig.dungeon);
		}
	}
}
