/*
 * ScriptableObject asset, created from the asset menu, that holds a techpriest's presentation
 * settings. These are the enabled and disabled avatar sprites, the avatar and default cloth
 * materials, a backpack slot, and FMOD event references for selection, walking and critical
 * sounds. It has no logic.
 */
using Mechanicus.Data;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;

using Sirenix.OdinInspector;
using UnityEngine;
using FMODUnity;

namespace Mechanicus.ArkMechanicus.Entities {
	[CreateAssetMenu(menuName = "TechpriestInfo")]
	public class TechpriestInfo : ScriptableObject {
		#region Nested Classes
		#endregion
		#region Delegates
		#endregion
		#region Constants
		#endregion
		#region Fields
		#region Variables
		[InlineEditor(InlineEditorModes.LargePreview, InlineEditorObjectFieldModes.Boxed)]
		public Sprite avatarEnabled;
		public Sprite avatarDisabled;
		public Material matAvatar;

		public Material defaultClothMaterial;

		public SLOT customBackpack;

		/// <summary>
		/// EventRef makes the inspector show an FMOD event picker; the string stores the chosen
		/// event path.
		/// </summary>
		[EventRef]
		public string sfxMachineSpiritCritical;

		[EventRef]
		public string sfxSelectionHub;

		[EventRef]
		public string sfxSelection;

		[EventRef]
		public string sfxWalkStart;
		#endregion
		#region Events
		#endregion
		#endregion
		#region Methods
		
		#endregion
	}
}
