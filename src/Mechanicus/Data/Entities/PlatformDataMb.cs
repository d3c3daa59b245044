/*
 * Shared inspector settings for platforms that say whether they auto-execute on entering a room
 * and on which full turns.
 */
using System.Collections.Generic;
using ZenveVik.Interfaces.Triggers;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;
using Mechanicus.Utils;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils;
using DG.Tweening;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.Entities
{
	public abstract class PlatformDataMb : SerializedMonoBehaviour
	{
		[PropertyOrder(50)] public bool autoExecuteWhenEnterRoom;
		/// <summary>
		/// Full-turn numbers that trigger auto-execution; the list is empty by default.
		/// </summary>
		[PropertyOrder(50)] public List<int> autoExecuteAtFullTurns = new List<int>();
	}
}
