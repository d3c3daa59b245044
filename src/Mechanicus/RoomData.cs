using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus
{
	/// <summary>
	/// A battle room: the scene holding it, the sector and size class it belongs to, and the
	/// layouts it can be played with. DungeonLibrary loads every RoomData under Resources/Rooms.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/RoomData")]
	public class RoomData : SerializedScriptableObject
	{
		public Room.TILESET tileset;
		public Room.TYPE type;

		/// <summary>
		/// Name of the scene loaded on top of the exploration for the battle.
		/// </summary>
		[SerializeField]
		private string sceneName;

		public List<RoomTemplateData> templates = new List<RoomTemplateData>();

		/// <summary>
		/// The scene name, or the asset name when none is set.
		/// </summary>
		public string GetSceneName()
		{
			return string.IsNullOrEmpty(this.sceneName) ? base.name : this.sceneName;
		}

		/// <summary>
		/// The layouts that can be met at this overall awakening.
		/// </summary>
		public IEnumerable<RoomTemplateData> GetAvailableTemplates(int overallAwakening)
		{
			if (this.templates == null)
			{
				return Enumerable.Empty<RoomTemplateData>();
			}
			return this.templates.Where(template => template != null && template.IsAvailable(overallAwakening));
		}
	}
}
