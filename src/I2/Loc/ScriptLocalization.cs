/*
 * Exposes localized text as static string properties, grouped into nested classes that match the
 * first segment of each term key. Each getter passes one fixed key literal of the form
 * "Group/Term", followed by the same six literal arguments, to ScriptLocalization.Get and returns
 * that call's result unchanged. No field is declared, nothing is cached and no property reads
 * another, so every read is a fresh lookup and the properties can be read in any order. Callers
 * get compile-time names for terms, but the compiler does not catch a typo inside a key literal.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Groups the terms whose keys begin with "Console/". Inside ScriptLocalization and its
		/// nested classes, the simple name Console now resolves to this nested class before
		/// System.Console. Code there that wants the standard console must therefore write
		/// System.Console in full. The properties below are in ordinal order by name, which makes a
		/// duplicate easy to spot and gives a new term an obvious place.
		/// </summary>
		public static class Console
		{
			/// <summary>
			/// The key is the group prefix, a slash and the property name unchanged: reading
			/// Console.Game_NewGame_Warning_Save_Slot passes
			/// "Console/Game_NewGame_Warning_Save_Slot". Every property in both groups keeps this
			/// one-to-one mapping, so a property's key can be found by prefixing its class name.
			/// The mapping is only a convention in the literals, though. Renaming a property
			/// without touching its string leaves the lookup unchanged, and editing the string
			/// without the name makes them drift apart.
			/// </summary>
			public static string Game_NewGame_Warning_Save_Slot
			{
				// This is get-only with no backing field, so the lookup runs on every read, not
				// once per type. Code that shows the same text many times in one pass can read it
				// into a local first and reuse it.
				get
				{
					// The six arguments after the key are literals, identical in every getter in
					// both groups and never computed per term. A term that needs different options
					// must have those values written into its own call, because no shared constant
					// drives them.
					return ScriptLocalization.Get("Console/Game_NewGame_Warning_Save_Slot", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The trailing 2 is part of the term name, not an index, and the getter does no
			/// arithmetic with it. A further tutorial step would need another property with its own
			/// complete literal, such as "Console/HUB_Tuto_Deployment_3".
			/// </summary>
			public static string HUB_Tuto_Deployment_2
			{
				get
				{
					return ScriptLocalization.Get("Console/HUB_Tuto_Deployment_2", true, 0, true, false, null, null);
				}
			}

			public static string HUB_Tuto_EquipItems_2
			{
				get
				{
					return ScriptLocalization.Get("Console/HUB_Tuto_EquipItems_2", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// HUB_Tuto_Team_3 follows the same rule: its number is fixed text in both the property
			/// name and the key. A counter held elsewhere cannot select it without an explicit
			/// mapping to this property.
			/// </summary>
			public static string HUB_Tuto_Team_3
			{
				get
				{
					return ScriptLocalization.Get("Console/HUB_Tuto_Team_3", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// PanoramicDown, PanoramicLeft, PanoramicRight and PanoramicUp differ only in the key
			/// suffix. No method here takes a direction and builds the key. Code that chooses among
			/// them from a runtime value must map that value to one of the four properties itself,
			/// for example with a switch.
			/// </summary>
			public static string PanoramicDown
			{
				get
				{
					return ScriptLocalization.Get("Console/PanoramicDown", true, 0, true, false, null, null);
				}
			}

			public static string PanoramicLeft
			{
				get
				{
					return ScriptLocalization.Get("Console/PanoramicLeft", true, 0, true, false, null, null);
				}
			}

			public static string PanoramicRight
			{
				get
				{
					return ScriptLocalization.Get("Console/PanoramicRight", true, 0, true, false, null, null);
				}
			}

			public static string PanoramicUp
			{
				get
				{
					return ScriptLocalization.Get("Console/PanoramicUp", true, 0, true, false, null, null);
				}
			}

			public static string PressBindingKey
			{
				get
				{
					return ScriptLocalization.Get("Console/PressBindingKey", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// RotationCameraLeft and RotationCameraRight follow the same pattern as the Panoramic
			/// properties: two independent lookups, each with its direction fixed in both the name
			/// and the literal.
			/// </summary>
			public static string RotationCameraLeft
			{
				get
				{
					return ScriptLocalization.Get("Console/RotationCameraLeft", true, 0, true, false, null, null);
				}
			}

			public static string RotationCameraRight
			{
				get
				{
					return ScriptLocalization.Get("Console/RotationCameraRight", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Console and DlcHeretek are separate groups. The same trailing term name in both
			/// would give two different keys, "Console/X" and "DlcHeretek/X", reached as Console.X
			/// and DlcHeretek.X without a name clash.
			/// </summary>
			public static string SaveEmptySlot
			{
				get
				{
					return ScriptLocalization.Get("Console/SaveEmptySlot", true, 0, true, false, null, null);
				}
			}

			public static string Skill_Sprint
			{
				get
				{
					return ScriptLocalization.Get("Console/Skill_Sprint", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Each Console property stands alone, so removing one affects only code that names it.
			/// That code then fails to compile instead of quietly reading some other term.
			/// </summary>
			public static string WindowSettingsKeyBindingAlreadyUsed
			{
				get
				{
					return ScriptLocalization.Get("Console/WindowSettingsKeyBindingAlreadyUsed", true, 0, true, false, null, null);
				}
			}

			public static string WindowSettingsRevertToDefault
			{
				get
				{
					return ScriptLocalization.Get("Console/WindowSettingsRevertToDefault", true, 0, true, false, null, null);
				}
			}
		}

		public static partial class DlcHeretek
		{
			/// <summary>
			/// Keys in this group begin with "DlcHeretek/". Because the class is declared partial,
			/// any other declaration of DlcHeretek inside ScriptLocalization merges into the same
			/// type, and property names must stay unique across all of them. Achievement_Desc_N and
			/// Achievement_Name_N both run from 25 to 35 with the same N, giving eleven description
			/// and name pairs.
			/// </summary>
			public static string Achievement_Desc_25
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_25", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_26
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_26", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_27
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_27", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_28
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_28", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_29
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_29", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_30
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_30", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_31
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_31", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_32
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_32", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_33
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_33", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_34
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_34", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Desc_35
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Desc_35", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Each name matches its description only through the shared number. For example,
			/// Achievement_Name_30 passes "DlcHeretek/Achievement_Name_30" and Achievement_Desc_30
			/// passes "DlcHeretek/Achievement_Desc_30". No code ties the two together, so whoever
			/// edits them must keep the numbers aligned.
			/// </summary>
			public static string Achievement_Name_25
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_25", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_26
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_26", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_27
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_27", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_28
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_28", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_29
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_29", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_30
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_30", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_31
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_31", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_32
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_32", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_33
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_33", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_34
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_34", true, 0, true, false, null, null);
				}
			}

			public static string Achievement_Name_35
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Achievement_Name_35", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Action, Btn, Character and later blocks follow each other in ordinal,
			/// case-sensitive order by name. Order has no effect on behaviour, since each property
			/// is independent. It does explain why ActionSkillBar sorts before ActionSkillbar:
			/// uppercase B comes before lowercase b.
			/// </summary>
			public static string ActionAddTechpriest
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionAddTechpriest", true, 0, true, false, null, null);
				}
			}

			public static string ActionAddTroop
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionAddTroop", true, 0, true, false, null, null);
				}
			}

			public static string ActionCameraZoomRotate
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionCameraZoomRotate", true, 0, true, false, null, null);
				}
			}

			public static string ActionCanticle
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionCanticle", true, 0, true, false, null, null);
				}
			}

			public static string ActionChangeDifficulty
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionChangeDifficulty", true, 0, true, false, null, null);
				}
			}

			public static string ActionChangeValue
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionChangeValue", true, 0, true, false, null, null);
				}
			}

			public static string ActionColorScheme
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionColorScheme", true, 0, true, false, null, null);
				}
			}

			public static string ActionConfirm
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionConfirm", true, 0, true, false, null, null);
				}
			}

			public static string ActionCustomize
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionCustomize", true, 0, true, false, null, null);
				}
			}

			public static string ActionDelayTurn
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionDelayTurn", true, 0, true, false, null, null);
				}
			}

			public static string ActionDeploy
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionDeploy", true, 0, true, false, null, null);
				}
			}

			public static string ActionDiscipline
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionDiscipline", true, 0, true, false, null, null);
				}
			}

			public static string ActionEnableDisable
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionEnableDisable", true, 0, true, false, null, null);
				}
			}

			public static string ActionEndTurn
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionEndTurn", true, 0, true, false, null, null);
				}
			}

			public static string ActionEventGlyph
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionEventGlyph", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The seven ActionGoTo properties each spell out their target in the name. For
			/// example, ActionGoToTech passes "DlcHeretek/ActionGoToTech". Each full key is written
			/// by hand in its literal rather than built from a shared "ActionGoTo" prefix plus a
			/// suffix.
			/// </summary>
			public static string ActionGoToCohort
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionGoToCohort", true, 0, true, false, null, null);
				}
			}

			public static string ActionGoToDisciplineMenu
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionGoToDisciplineMenu", true, 0, true, false, null, null);
				}
			}

			public static string ActionGoToMission
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionGoToMission", true, 0, true, false, null, null);
				}
			}

			public static string ActionGoToSkills
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionGoToSkills", true, 0, true, false, null, null);
				}
			}

			public static string ActionGoToSlotsMenu
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionGoToSlotsMenu", true, 0, true, false, null, null);
				}
			}

			public static string ActionGoToStorageMenu
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionGoToStorageMenu", true, 0, true, false, null, null);
				}
			}

			public static string ActionGoToTech
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionGoToTech", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The ActionHold properties are keys separate from ActionDelayTurn, ActionEndTurn and
			/// ActionSkillBar. A prompt that shows both the plain and the hold wording needs to
			/// read both properties, because neither is derived from the other.
			/// </summary>
			public static string ActionHoldDelayTurn
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionHoldDelayTurn", true, 0, true, false, null, null);
				}
			}

			public static string ActionHoldEndTurn
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionHoldEndTurn", true, 0, true, false, null, null);
				}
			}

			public static string ActionHoldNoosphere
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionHoldNoosphere", true, 0, true, false, null, null);
				}
			}

			public static string ActionHoldSkillBar
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionHoldSkillBar", true, 0, true, false, null, null);
				}
			}

			public static string ActionMenu
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionMenu", true, 0, true, false, null, null);
				}
			}

			public static string ActionMove
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionMove", true, 0, true, false, null, null);
				}
			}

			public static string ActionMoveGamepadCursor
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionMoveGamepadCursor", true, 0, true, false, null, null);
				}
			}

			public static string ActionMoveToRoom
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionMoveToRoom", true, 0, true, false, null, null);
				}
			}

			public static string ActionNavigate
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionNavigate", true, 0, true, false, null, null);
				}
			}

			public static string ActionNavigateMission
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionNavigateMission", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The six ActionOpen properties are independent of the shorter terms that share a
			/// word. ActionOpenCanticles ("DlcHeretek/ActionOpenCanticles"), ActionCanticle and
			/// ActionSelectCanticle are three different lookups, and one cannot be substituted for
			/// another without changing the text shown.
			/// </summary>
			public static string ActionOpenBackpackItems
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionOpenBackpackItems", true, 0, true, false, null, null);
				}
			}

			public static string ActionOpenCampaign
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionOpenCampaign", true, 0, true, false, null, null);
				}
			}

			public static string ActionOpenCanticles
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionOpenCanticles", true, 0, true, false, null, null);
				}
			}

			public static string ActionOpenShipAugments
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionOpenShipAugments", true, 0, true, false, null, null);
				}
			}

			public static string ActionOpenTroops
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionOpenTroops", true, 0, true, false, null, null);
				}
			}

			public static string ActionOpenWeapons
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionOpenWeapons", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The property name and key share this exact spelling, and ActionUnplugEquipement
			/// below uses the same spelling. If the property is renamed, the literal must still
			/// match the stored term as written, not the new name.
			/// </summary>
			public static string ActionPlugEquipement
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionPlugEquipement", true, 0, true, false, null, null);
				}
			}

			public static string ActionPrevNextTarget
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionPrevNextTarget", true, 0, true, false, null, null);
				}
			}

			public static string ActionPrevNextTechpriest
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionPrevNextTechpriest", true, 0, true, false, null, null);
				}
			}

			public static string ActionPrevNextUnit
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionPrevNextUnit", true, 0, true, false, null, null);
				}
			}

			public static string ActionRemoveTechpriest
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionRemoveTechpriest", true, 0, true, false, null, null);
				}
			}

			public static string ActionRemoveTroop
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionRemoveTroop", true, 0, true, false, null, null);
				}
			}

			public static string ActionReward
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionReward", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The ActionSelect properties pass their own keys, separate from the terms they
			/// resemble. ActionColorScheme and ActionSelectColorScheme, for instance, pass
			/// "DlcHeretek/ActionColorScheme" and "DlcHeretek/ActionSelectColorScheme"
			/// respectively.
			/// </summary>
			public static string ActionSelectCanticle
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSelectCanticle", true, 0, true, false, null, null);
				}
			}

			public static string ActionSelectColorScheme
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSelectColorScheme", true, 0, true, false, null, null);
				}
			}

			public static string ActionSelectEquipment
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSelectEquipment", true, 0, true, false, null, null);
				}
			}

			public static string ActionSelectMission
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSelectMission", true, 0, true, false, null, null);
				}
			}

			public static string ActionSelectRoom
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSelectRoom", true, 0, true, false, null, null);
				}
			}

			public static string ActionSelectSkill
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSelectSkill", true, 0, true, false, null, null);
				}
			}

			public static string ActionSelectUnit
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSelectUnit", true, 0, true, false, null, null);
				}
			}

			public static string ActionSkillBar
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSkillBar", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// C# names are case-sensitive, so this property and ActionSkillBar are two separate
			/// members. Each passes its own key with its own casing. Renaming either to match the
			/// other would fail to compile as a duplicate member.
			/// </summary>
			public static string ActionSkillbar
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionSkillbar", true, 0, true, false, null, null);
				}
			}

			public static string ActionUndeploy
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionUndeploy", true, 0, true, false, null, null);
				}
			}

			public static string ActionUnlock
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionUnlock", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// This shares its spelling with ActionPlugEquipement, while the Equipment properties
			/// and ActionSelectEquipment use a different spelling. Each literal must match its
			/// stored term exactly, so changing the spelling in only the name, or in only the
			/// string, breaks the pairing.
			/// </summary>
			public static string ActionUnplugEquipement
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionUnplugEquipement", true, 0, true, false, null, null);
				}
			}

			public static string ActionUseSkill
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/ActionUseSkill", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Btn properties are a separate set of keys from the Action properties. For
			/// example, BtnActionYes passes "DlcHeretek/BtnActionYes" and ActionConfirm passes
			/// "DlcHeretek/ActionConfirm". Sharing a word does not make two properties share a
			/// lookup.
			/// </summary>
			public static string BtnActionCancel
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnActionCancel", true, 0, true, false, null, null);
				}
			}

			public static string BtnActionDelete
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnActionDelete", true, 0, true, false, null, null);
				}
			}

			public static string BtnActionLoad
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnActionLoad", true, 0, true, false, null, null);
				}
			}

			public static string BtnActionNewSave
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnActionNewSave", true, 0, true, false, null, null);
				}
			}

			public static string BtnActionNo
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnActionNo", true, 0, true, false, null, null);
				}
			}

			public static string BtnActionSave
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnActionSave", true, 0, true, false, null, null);
				}
			}

			public static string BtnActionValidate
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnActionValidate", true, 0, true, false, null, null);
				}
			}

			public static string BtnActionYes
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnActionYes", true, 0, true, false, null, null);
				}
			}

			public static string BtnChangeIntensity
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnChangeIntensity", true, 0, true, false, null, null);
				}
			}

			public static string BtnChooseColor
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnChooseColor", true, 0, true, false, null, null);
				}
			}

			public static string BtnCloseColor
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnCloseColor", true, 0, true, false, null, null);
				}
			}

			public static string BtnCloseCustomColor
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnCloseCustomColor", true, 0, true, false, null, null);
				}
			}

			public static string BtnColorScheme
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnColorScheme", true, 0, true, false, null, null);
				}
			}

			public static string BtnCustomColor
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnCustomColor", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// BtnNextTechpriest and BtnPrevTechpriest are two keys, distinct from the single
			/// ActionPrevNextTechpriest term above. The wording a caller gets depends only on which
			/// property it reads.
			/// </summary>
			public static string BtnNextTechpriest
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnNextTechpriest", true, 0, true, false, null, null);
				}
			}

			public static string BtnPrevTechpriest
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnPrevTechpriest", true, 0, true, false, null, null);
				}
			}

			public static string BtnSelectPrimaryColor
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnSelectPrimaryColor", true, 0, true, false, null, null);
				}
			}

			public static string BtnSelectSecondaryColor
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/BtnSelectSecondaryColor", true, 0, true, false, null, null);
				}
			}

			public static string Character_Epsilus
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Character_Epsilus", true, 0, true, false, null, null);
				}
			}

			public static string Character_Xerxetes
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Character_Xerxetes", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Discipline_Xenarite and the five Discipline_Xenarite properties after it are six
			/// distinct keys. The base name is never joined with a suffix at run time; each suffix
			/// is written out in full in its own literal.
			/// </summary>
			public static string Discipline_Xenarite
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Discipline_Xenarite", true, 0, true, false, null, null);
				}
			}

			public static string Discipline_Xenarite_Arms_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Discipline_Xenarite_Arms_Name", true, 0, true, false, null, null);
				}
			}

			public static string Discipline_Xenarite_Description
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Discipline_Xenarite_Description", true, 0, true, false, null, null);
				}
			}

			public static string Discipline_Xenarite_Head_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Discipline_Xenarite_Head_Name", true, 0, true, false, null, null);
				}
			}

			public static string Discipline_Xenarite_Legs_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Discipline_Xenarite_Legs_Name", true, 0, true, false, null, null);
				}
			}

			public static string Discipline_Xenarite_Torso_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Discipline_Xenarite_Torso_Name", true, 0, true, false, null, null);
				}
			}

			public static string Effects_HUD_Stealth
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Effects_HUD_Stealth", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// End_Game_DLC_Dia_1 to _3 are numbered like the Epsilus dialog lines below. The
			/// number is fixed text, so code that steps through lines by index must map each index
			/// to a named property.
			/// </summary>
			public static string End_Game_DLC_Dia_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/End_Game_DLC_Dia_1", true, 0, true, false, null, null);
				}
			}

			public static string End_Game_DLC_Dia_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/End_Game_DLC_Dia_2", true, 0, true, false, null, null);
				}
			}

			public static string End_Game_DLC_Dia_3
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/End_Game_DLC_Dia_3", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// EpsilusHitDialog runs 1 to 2 and EpsilusStartDialog runs 1 to 7. Each line is its
			/// own property, so adding an eighth start line means adding EpsilusStartDialog8 with
			/// the literal "DlcHeretek/EpsilusStartDialog8".
			/// </summary>
			public static string EpsilusHitDialog1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusHitDialog1", true, 0, true, false, null, null);
				}
			}

			public static string EpsilusHitDialog2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusHitDialog2", true, 0, true, false, null, null);
				}
			}

			public static string EpsilusStartDialog1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusStartDialog1", true, 0, true, false, null, null);
				}
			}

			public static string EpsilusStartDialog2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusStartDialog2", true, 0, true, false, null, null);
				}
			}

			public static string EpsilusStartDialog3
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusStartDialog3", true, 0, true, false, null, null);
				}
			}

			public static string EpsilusStartDialog4
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusStartDialog4", true, 0, true, false, null, null);
				}
			}

			public static string EpsilusStartDialog5
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusStartDialog5", true, 0, true, false, null, null);
				}
			}

			public static string EpsilusStartDialog6
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusStartDialog6", true, 0, true, false, null, null);
				}
			}

			public static string EpsilusStartDialog7
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/EpsilusStartDialog7", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Equipment properties come in Description and Name pairs for seven items,
			/// fourteen properties in all. Unlike the achievement terms, the suffix joins the item
			/// name without an underscore, as in "DlcHeretek/Equipment_VolkiteTeslaName".
			/// </summary>
			public static string Equipment_CogOccultarisDescription
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_CogOccultarisDescription", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_CogOccultarisName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_CogOccultarisName", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_FlechetteBlasterDescription
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_FlechetteBlasterDescription", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_FlechetteBlasterName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_FlechetteBlasterName", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_GammaPistolXenosDescription
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_GammaPistolXenosDescription", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_GammaPistolXenosName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_GammaPistolXenosName", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_MechadendriteXenosDescription
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_MechadendriteXenosDescription", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_MechadendriteXenosName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_MechadendriteXenosName", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_PowerAxeXenosDescription
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_PowerAxeXenosDescription", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_PowerAxeXenosName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_PowerAxeXenosName", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_TransonicBladesDescription
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_TransonicBladesDescription", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_TransonicBladesName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_TransonicBladesName", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_VolkiteTeslaDescription
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_VolkiteTeslaDescription", true, 0, true, false, null, null);
				}
			}

			public static string Equipment_VolkiteTeslaName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Equipment_VolkiteTeslaName", true, 0, true, false, null, null);
				}
			}

			public static string Game_Achievement_Disabled
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_Achievement_Disabled", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Game_Difficulty_Settings and Game_NewGame properties here sit under DlcHeretek,
			/// while Console.Game_NewGame_Warning_Save_Slot sits under Console. The class, and
			/// therefore the key prefix, decides the group, not the Game_ part of the name.
			/// </summary>
			public static string Game_Difficulty_Settings_Dungeon_Warning
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_Difficulty_Settings_Dungeon_Warning", true, 0, true, false, null, null);
				}
			}

			public static string Game_Difficulty_Settings_Reset
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_Difficulty_Settings_Reset", true, 0, true, false, null, null);
				}
			}

			public static string Game_Difficulty_Settings_Validate
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_Difficulty_Settings_Validate", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_AOE_Weapon
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_AOE_Weapon", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_AdditionalSettings
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_AdditionalSettings", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Available_Weapon
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Available_Weapon", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// _All, _Melee and _Range are separate keys next to the bare
			/// Game_NewGame_Available_Weapon. No getter here takes an argument, so choosing one
			/// from a setting is left to the caller.
			/// </summary>
			public static string Game_NewGame_Available_Weapon_All
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Available_Weapon_All", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Available_Weapon_Melee
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Available_Weapon_Melee", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Available_Weapon_Range
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Available_Weapon_Range", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_AwakeningGauge
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_AwakeningGauge", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The _Alert_Room and _Alert_Turn terms are two more independent keys that share the
			/// Game_NewGame_AwakeningGauge stem with the property above. None of the three is read
			/// through another.
			/// </summary>
			public static string Game_NewGame_AwakeningGauge_Alert_Room
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_AwakeningGauge_Alert_Room", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_AwakeningGauge_Alert_Turn
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_AwakeningGauge_Alert_Turn", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Blackstone_Modifier
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Blackstone_Modifier", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Blackstone_Start
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Blackstone_Start", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Canticle_Number
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Canticle_Number", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The group name appears twice in this key, "DlcHeretek/Game_NewGame_DLC_Heretek":
			/// once as the prefix and once, with different casing, inside the term. Only the prefix
			/// comes from the class name.
			/// </summary>
			public static string Game_NewGame_DLC_Heretek
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_DLC_Heretek", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_DLC_Heretek_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_DLC_Heretek_Desc", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Difficulty
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Each difficulty level is its own property. For level 2, the name is read from
			/// "DlcHeretek/Game_NewGame_Difficulty_2" and the text from
			/// "DlcHeretek/Game_NewGame_Difficulty_2_Desc". A level number held in a variable must
			/// be mapped to these properties by the caller.
			/// </summary>
			public static string Game_NewGame_Difficulty_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty_1", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Difficulty_1_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty_1_Desc", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Difficulty_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty_2", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Difficulty_2_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty_2_Desc", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Difficulty_3
			{
				get
				{
					// Like every other getter here, this returns exactly what Get returns for the
					// key, with no fallback text or null check of its own. How an unknown key is
					// handled depends entirely on Get.
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty_3", true, 0, true, false, null, null);
				}
			}
		}
	}
}
