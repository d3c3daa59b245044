/*
 * Holds a single alternative mission config reference, with no logic.
 */
using ZenveVik.AssetLibrary;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Libraries
{
	[ScriptExecutionAttribute(-9999)]
	public class MissionLibraryTest : AssetLibrary
	{
		public Missions.MissionConfig missionsTEST;
	}
}
