using System.Collections.Generic;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus
{
	/// <summary>
	/// How a sector of the campaign is presented: its names and description, its colour and
	/// pictures, the lord ruling it, and what is shown when it opens.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/Sector")]
	public class SectorConfig : SerializedScriptableObject
	{
		public Room.TILESET sector;

		[I2LocTermsPopup]
		public string sectorName;
		[I2LocTermsPopup]
		public string sectorTitle;
		[I2LocTermsPopup]
		public string sectorDescription;

		public Color sectorColor = Color.white;
		public Sprite sectorBanner;
		public Sprite sectorIllustration;

		/// <summary>
		/// The Necron lord of the sector, shown on the campaign map.
		/// </summary>
		public Character sectorBoss;

		/// <summary>
		/// Whether the player is told when the sector opens, with the unlock window and the
		/// introduction dialog.
		/// </summary>
		public bool displayUnlockPopup = true;

		/// <summary>
		/// Played before the unlock window when the sector opens.
		/// </summary>
		public List<StoryManager.StoryMessage> introductionDialog = new List<StoryManager.StoryMessage>();
	}
}
