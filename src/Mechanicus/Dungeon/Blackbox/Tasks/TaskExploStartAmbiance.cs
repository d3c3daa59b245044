/*
 * Starts the ambient sound for the current mission with a 2 second value passed to StartAmbiance.
 * With no mission, the EKROPIS tileset is used and the ctan flag stays false. Otherwise the
 * mission's own tileset is used, and the flag is set only when the mission is the same object as
 * the story library's ctanMission.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.Fmod;
using Mechanicus.Data;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskExploStartAmbiance : Task, ITaskInstant
	{		
		public TaskExploStartAmbiance()
		{
		}
		public override IEnumerator Execute()
		{
			SoundLibrary soundLibrary = AssetLibrary.Get<SoundLibrary>();
			Room.TILESET tilesetRoom = Room.TILESET.EKROPIS;
			
			bool isCtanMission = false;
			
			if (DungeonManager.mission != null)
			{
				if (DungeonManager.mission == AssetLibrary.Get<StoryLibrary>().ctanMission)
					isCtanMission = true;
				
				tilesetRoom = DungeonManager.mission.tileset;
			}
			
			soundLibrary.StartAmbiance(tilesetRoom, 2f, isCtanMission, DungeonManager.mission);
			yield break;
		}
	}
}
