/*
 * Startup library that initializes DOTween, silences Unity's default logger, sets up ZenveVik
 * logging and loads game contexts, in that order.
 */
using ZenveVik.AssetLibrary;
using DG.Tweening;
using Mechanicus.Config;
using Mechanicus.Config.Log;
using UnityEngine;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Data.Libraries
{
	[ScriptExecution(-9999)]
	public class ConfigLibrary : AssetLibrary
	{
		protected override void Initialize()
		{
			// Safe mode is on, with capacity for 200 tweeners and 200 sequences.
			DOTween.Init(useSafeMode: true).SetCapacity(200, 200);
			Debug.unityLogger.logEnabled = false;
			ZenveVik.Log.Log.Initialize(new LogConfig());
			GameContextSystem.Load();
		}
	}
}
