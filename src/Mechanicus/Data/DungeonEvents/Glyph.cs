/*
 * Asset that defines one glyph: its sprite, its actions and two tuning values. For the start
 * dialog of a GLYPH event, each glyph from the node becomes a dialog choice that reuses this
 * actions list as its own.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
	[CreateAssetMenu(menuName = "Config/Glyph")]
	public class Glyph : SerializedScriptableObject
	{
		[Sirenix.OdinInspector.AssetList(Path = "/Content/UI/Sprites/Dungeon/EventGlyphs")]
		[InlineEditor(InlineEditorModes.LargePreview, InlineEditorObjectFieldModes.Boxed)]
		[InspectorAttributes.NodeStyleGroup("Description")]
		public Sprite illustration;
		[InspectorAttributes.NodeStyleGroup("Description")]
		public List<DungeonEventDialogAction> actions;
		[InspectorAttributes.NodeStyleGroup("Description")]
		public float percentAvailable;
		[InspectorAttributes.NodeStyleGroup("Description")]
		public bool isReward;
	}
}
