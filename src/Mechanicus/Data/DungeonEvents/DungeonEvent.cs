/*
 * Holds the authored definition of one dungeon event as a ScriptableObject: its kind, glyph
 * settings, placement constraints and the dialogs played when it runs. Room and position flags
 * decide which other fields the inspector shows. GetRandomRoomPositions turns the position range
 * into candidate room indices. Dialogs are found either by ID, where START always means
 * startDialog, or by Guid across startDialog and the dialogs list.
 */
using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using Mechanicus.Utils;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[CreateAssetMenu(menuName = "Config/DungeonEvent")]
	public class DungeonEvent : SerializedScriptableObject
	{
		[InspectorAttributes.NodeStyleGroup(1, "Description")]
		public INodeDungeonEvent node;
		[InspectorAttributes.NodeStyleGroup("Description")]
		[ZenveVik.Utils.I2Localization.I2LocTermsPopup("_Name")]
		public string infoboxName;
		[InspectorAttributes.NodeStyleGroup("Description")]
		public TYPE type;
		[ShowIf("type", TYPE.GLYPH)]
		[Range(0, 100)]
		[InspectorAttributes.NodeStyleGroup("Glyphs")]
		public float percentAvailable;
		[ShowIf("type", TYPE.GLYPH)]
		[Range(0, 5)]
		[InspectorAttributes.NodeStyleGroup("Glyphs")]
		public Int32 nbGlyphs;

		[Sirenix.OdinInspector.AssetList(Path = "/Content/Illustrations")]
		[InlineEditor(InlineEditorModes.LargePreview, InlineEditorObjectFieldModes.Boxed)]
		[InspectorAttributes.NodeStyleGroup("Description")]
		public Sprite illustration;
		
		//----------ROOM
		[InspectorAttributes.NodeStyleGroup(2, "Room")]
		public bool constrainRoom;
	
		[Sirenix.OdinInspector.AssetsOnly]
		[ShowIf("constrainRoom")]
		[InspectorAttributes.NodeStyleGroup("Room")]
		public RoomData roomData;
	
		[ShowIf("constrainRoom")]
		[InspectorAttributes.NodeStyleGroup("Room")]
		public bool constrainTemplate;
	
		/// <summary>
		/// Visible only when ConstrainTemplate returns true, which needs both constrainRoom and
		/// constrainTemplate set.
		/// </summary>
		[ShowIf("ConstrainTemplate", true)]
		[InspectorAttributes.NodeStyleGroup("Room")]
		public RoomTemplateData.TEMPLATE roomDataTemplate;

		[InspectorAttributes.NodeStyleGroup("Room")]
		public bool constrainRoomType;

		[ShowIf("constrainRoomType")]
		[InspectorAttributes.NodeStyleGroup("Room")]
		public Room.TYPE roomType;
		//----------ROOM

		//----------POSITION
		[InspectorAttributes.NodeStyleGroup(1, "Position")]
		public bool constrainPosition;

		/// <summary>
		/// Fractions of the farthest room position, kept between 0 and 1 by the slider, with x as
		/// the lower bound and y as the upper bound.
		/// </summary>
		[ShowIf("constrainPosition"), MinMaxSlider(0f, 1f)]
		[InspectorAttributes.NodeStyleGroup("Position")]
		public Vector2 rangePosition;
		//----------POSITION

		[InspectorAttributes.NodeStyleGroup(2, "Event")]
		public bool autoExecute;
		
		[InspectorAttributes.NodeStyleGroup("Event")]
		public bool noDialog; 
		
		[HideIf("noDialog")]
		[InspectorAttributes.NodeStyleGroup("Event")]
		public DungeonEventDialog startDialog;
		
		[ShowIf("noDialog"), InspectorAttributes.NodeStyleGroup("Event")]
		public List<DungeonEventDialogAction> noDialogActions = new List<DungeonEventDialogAction>();

		[InspectorAttributes.NodeStyleGroup("Event")]
		public List<DungeonEventDialog> dialogs = new List<DungeonEventDialog>();
		
		private Boolean ConstrainTemplate()
		{
			if (this.constrainRoom == true && this.constrainTemplate == true) return true;
			return false;
		}
		
		private void OnEnable()
		{
		}

		public enum TYPE
		{
			NONE,
			DOOR,
			EMPTY,
			FIGHT,
			GENERIC,
			GLYPH
		}

		/// <summary>
		/// START maps to startDialog even if the list holds an entry with that ID; any other ID
		/// returns the first matching list entry, or null.
		/// </summary>
		public DungeonEventDialog GetDialog(DungeonEventDialog.ID id)
		{
			if (id == DungeonEventDialog.ID.START)
			{
				return this.startDialog;
			}

			foreach (var dialog in this.dialogs)
			{
				if (dialog.id == id)
				{
					return dialog;
				}
			}

			return null;
		}

		/// <summary>
		/// Yields startDialog first and then the list in order, skipping nulls so that callers can
		/// read GetGuid on every item.
		/// </summary>
		IEnumerable<DungeonEventDialog> GetDialogs()
		{
			if (this.startDialog != null)
			{
				yield return this.startDialog;
			}
			
			foreach (var dialog in this.dialogs)
			{
				if (dialog == null)
					continue;

				yield return dialog;
			}
		}

		/// <summary>
		/// With no position constraint, position 0 and the farthest position itself are left out,
		/// so 10 yields 1 to 9.
		/// </summary>
		public IEnumerable<Int32> GetRandomRoomPositions(Int32 farthestRoomPositionFromStart)
		{
			if (this.constrainPosition == false)
			{
				for (Int32 i = 1; i < farthestRoomPositionFromStart; i++)
				{
					yield return i;
				}

				yield break;
			}

			// Flooring the lower bound and ceiling the upper one widens the span outward: with 10
			// and a range of 0.2 to 0.55, start is 2 and end is ceil(5.5) = 6, so 2 through 6 are
			// yielded inclusively.
			var start = Mathf.FloorToInt(farthestRoomPositionFromStart * this.rangePosition.x);
			var end = Mathf.CeilToInt(farthestRoomPositionFromStart * this.rangePosition.y);

			// Using the value as its own maximum only raises results below 1 up to 1, so position
			// 0 is never yielded, while end can reach the farthest position when y is 1.
			start = Mathf.Clamp(start, 1, start);
			end = Mathf.Clamp(end, 1, end);

			for (Int32 i = start; i <= end; i++)
			{
				yield return i;
			}
		}
		
		[JetBrains.Annotations.CanBeNull]
		public DungeonEventDialog GetDialog(Guid guid)
		{
			// An empty Guid returns null without scanning.
			if(guid == Guid.Empty)
			{
				return null;
			}
			
			foreach (var dialog in GetDialogs())
			{
				if (dialog.GetGuid() == guid)
				{
					return dialog;
				}
			}
	
			return null;
		}
	}
}
