/*
 * Defines one dialog step of a dungeon event, plus the runtime objects built from it for display.
 * GetDialogInfo combines a dialog with the event node into a DungeonEventDialogInfo. That object
 * carries the illustration, the description text and one DungeonEventDialogActionInfo for each
 * visible choice. Each choice holds actions that GetActions sorts by priority, and the action info
 * uses them for its reward icons.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Saves;
using Mechanicus.Utils;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Data.DungeonEvents
{
	public class DungeonEventDialog : UniqueObject
	{
		public ID id;
		[Sirenix.OdinInspector.Required]
		public List<DungeonEventDialogDescription> descriptions;
		public List<DungeonEventDialogChoice> choices = new List<DungeonEventDialogChoice>();

		public enum ID
		{
			START,
			A,
			B,
			C,
			D,
			E,
			F,
			G,
			H
		}

		/// <summary>
		/// For the START dialog of a GLYPH event, the authored choices are replaced by one
		/// generated choice per glyph on the node, and each reuses that glyph's action list. Other
		/// dialogs use their own choices list directly.
		/// </summary>
		public DungeonEventDialogInfo GetDialogInfo(Mechanicus.Dungeon.Entities.INodeDungeonEvent nodeDungeonEvent)
		{
			var dungeonEventDialogInfo = new DungeonEventDialogInfo(nodeDungeonEvent, this);
			var availableChoices = new List<DungeonEventDialogChoice>();
			
			if(this.id == ID.START && nodeDungeonEvent.GetDungeonEvent().type == DungeonEvent.TYPE.GLYPH)
			{
				foreach (var glyph in nodeDungeonEvent.GetGlyphs())
				{
					var startDialogueChoice = new DungeonEventDialogChoice();
					startDialogueChoice.isGlyph = true;
					startDialogueChoice.glyph = glyph;
					startDialogueChoice.actions = glyph.actions;
					
					availableChoices.Add(startDialogueChoice);
				}
			}
			else
			{
				availableChoices = this.choices;
			}
			
			foreach (var choice in availableChoices)
			{
				if(choice.IsVisible())
				{
					// A choice is marked active only if every action's can-execute task, bound to
					// this node first, passes and the choice is available. The scan stops at the
					// first failure, and a choice with no actions counts as executable.
					var canExecuteAllActions = true;
					foreach (var action in choice.actions)
					{
						var taskCanExecute = action.GetTaskCanExecute();
						taskCanExecute.SetINodeDungeonEvent(nodeDungeonEvent);
						if (taskCanExecute.CanExecute() == false)
						{
							canExecuteAllActions = false;
							break;
						}
					}

					dungeonEventDialogInfo.AddAction(new DungeonEventDialogActionInfo(choice, canExecuteAllActions && choice.IsAvailable()));
				}
			}
			
			return dungeonEventDialogInfo;
		}
		
		/// <summary>
		/// True as soon as any description names a character; false for an empty list.
		/// </summary>
		public bool HasCharacter()
		{
			foreach (var description in this.descriptions)
			{
				if (description.character != null)
				{
					return true;
				}
			}
			
			return false;
		}
	}

	[Sirenix.OdinInspector.HideReferenceObjectPicker]
	public class DungeonEventDialogDescription
	{
		public DungeonEventDialogDescription()
		{
			this.description = "";
			this.character = null;
		}
		
		[Sirenix.OdinInspector.AssetList(Path = "/Data/Story/Characters")]
		public Character character;
		
		[ZenveVik.Utils.I2Localization.I2LocTermsPopup]
		[Sirenix.OdinInspector.Required]
		public string description;

		public bool onlyOneSentence;
		public bool oneSoundEventOnly;
		[SerializeField, Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef, Sirenix.OdinInspector.ShowIf("oneSoundEventOnly", true)]
		public string customFmodEvent;
		
	}
	
	public class DungeonEventDialogInfo
	{
		public readonly Mechanicus.Dungeon.Entities.INodeDungeonEvent nodeEvent;
		public readonly DungeonEventDialog dungeonEventDialog;
		public readonly Sprite illustration;
		public readonly List<DungeonEventDialogActionInfo> actions;
		
		public DungeonEventDialogInfo(Mechanicus.Dungeon.Entities.INodeDungeonEvent nodeEvent, DungeonEventDialog dungeonEventDialog)
		{
			this.nodeEvent = nodeEvent;
			this.dungeonEventDialog = dungeonEventDialog;
			// Falls back to the sector illustration for the current mission's tileset when the
			// event has no illustration of its own.
			this.illustration = this.nodeEvent.GetDungeonEvent().illustration;
			if(this.illustration == null)
			{
				this.illustration = ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Data.Libraries.MechanicusLibrary>().GetSectorConfig(Mechanicus.Dungeon.Data.Level.DungeonManager.mission.tileset).sectorIllustration;
			}
			this.actions = new List<DungeonEventDialogActionInfo>();
		}
	
		public void AddAction(DungeonEventDialogActionInfo action)
		{
			this.actions.Add(action);
		}
	
		/// <summary>
		/// Only the first description is read. An empty list, or a first description that has a
		/// character, gives an empty string.
		/// </summary>
		public string GetDescription()
		{
			if (dungeonEventDialog.descriptions.Count == 0)
			{
				return string.Empty;
			}

			var thatOverrideDescription = dungeonEventDialog.descriptions[0];
			//Si il y a un personnage pour la description, on laisse le story writer le definir pour lui plus dans l'event
			if (thatOverrideDescription.character != null)
			{
				return string.Empty;
			}
			
			return dungeonEventDialog.descriptions[0].description;
		}
	}
	
	public class DungeonEventDialogActionInfo
	{
		public readonly DungeonEventDialogChoice eventDialogChoice;
		public readonly string name;
		public readonly string desc;
		public readonly bool isActive;
		
		public DungeonEventDialogActionInfo(DungeonEventDialogChoice eventDialogChoice, bool isActive)
		{
			this.eventDialogChoice = eventDialogChoice;
			this.isActive = isActive;

			this.name = eventDialogChoice.choiceName;
			this.desc = eventDialogChoice.choiceDesc;
		}
		
		/// <summary>
		/// Walks the choice's actions in priority order through DungeonEventDialogAction.GetActions
		/// and yields only the icons that are not null.
		/// </summary>
		public IEnumerable<Sprite> GetEventActionRewardIcons()
		{
			foreach (var dialogAction in DungeonEventDialogAction.GetActions(this.eventDialogChoice.GetActions()))
			{
				if (dialogAction.GetEventActionRewardIcon() != null)
				{
					yield return dialogAction.GetEventActionRewardIcon();
				}
			}
		}
		
		/// <summary>
		/// desc holds a localization term, which is translated and formatted at call time.
		/// </summary>
		public string GetDescription()
		{
			var description = I2LocalizationManager.TranslateAndFormat(desc);
			return description;
		}
	}
	
	[Sirenix.OdinInspector.HideReferenceObjectPicker]
	public class DungeonEventDialogChoice
	{
		[ZenveVik.Utils.I2Localization.I2LocTermsPopup]
		[Sirenix.OdinInspector.Required]
		[Sirenix.OdinInspector.HideIf("isGlyph")]
		public string choiceName;
		[ZenveVik.Utils.I2Localization.I2LocTermsPopup]
		[Sirenix.OdinInspector.HideIf("isGlyph")]
		public string choiceDesc;
		public List<DungeonEventDialogAction> actions = new List<DungeonEventDialogAction>();

		/// <summary>
		/// When set, the choice stands for a glyph, and its name and description fields are hidden
		/// in the inspector.
		/// </summary>
		public bool isGlyph;
		[Sirenix.OdinInspector.ShowIf("isGlyph")]
		public Glyph glyph;
		
		[FmodOdinEventRef]
		public string fmodEventClick;

		public DungeonEventDialogChoice()
		{
		}

		/// <summary>
		/// This and IsVisible return true for every choice. As a result GetDialogInfo lists all
		/// choices, and a choice's active flag depends on its actions alone.
		/// </summary>
		public bool IsAvailable()
		{
			return true;
		}

		public bool IsVisible()
		{
			return true;
		}
		
		/// <summary>
		/// Sorts a new copy, so the authored list keeps its order. OrderBy is ascending and stable:
		/// an action at priority -10 comes before higher levels, and ties keep their authored
		/// order.
		/// </summary>
		public List<DungeonEventDialogAction> GetActions()
		{
			var orderedActions = new List<DungeonEventDialogAction>();
			orderedActions.AddRange(this.actions);
			orderedActions = orderedActions.OrderBy(action => action.GetPriorityLevel()).ToList();
			return orderedActions;
		}
	}
}
