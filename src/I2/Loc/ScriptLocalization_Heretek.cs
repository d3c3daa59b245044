/*
 * Provides the DlcHeretek group of localized texts as read-only static string properties, one per
 * term. Each getter passes a literal key to ScriptLocalization.Get and returns that call's result
 * directly. The key is "DlcHeretek/" followed by the property's own name, and the six trailing
 * arguments are the same in every getter. Nothing is cached or stored, so every read repeats the
 * lookup and returns whatever Get gives at that moment. Callers just read a property: there is no
 * setup call, no shared field and no required order among the members.
 */
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class DlcHeretek
		{
			/// <summary>
			/// The key is a string literal that only mirrors the property name. Renaming the
			/// property leaves the lookup unchanged, and editing only the literal makes this
			/// property fetch a different term. Worked case: reading
			/// DlcHeretek.Game_NewGame_Difficulty_3_Desc calls Get with
			/// "DlcHeretek/Game_NewGame_Difficulty_3_Desc".
			/// </summary>
			public static string Game_NewGame_Difficulty_3_Desc
			{
				// Only a getter is declared, so the text cannot be assigned through this class;
				// every value comes from Get at the moment of the read.
				get
				{
					// The arguments after the key (true, 0, true, false, null, null) are identical
					// in every getter here. Changing them in one getter alone would make that
					// single text be fetched differently from all its neighbours.
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty_3_Desc", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Difficulty 4 has both a title term and a _Desc term, while difficulty 3 has only its
			/// _Desc term in this class. Each is a separate key read by a separate call, so the
			/// title and the description are not tied together in code.
			/// </summary>
			public static string Game_NewGame_Difficulty_4
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty_4", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Difficulty_4_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Difficulty_4_Desc", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The plain Discipline_Mod term and its _Free, _Random and _Unique variants are four
			/// independent keys sharing a prefix. No code here selects among them; whichever
			/// property the caller reads decides the text.
			/// </summary>
			public static string Game_NewGame_Discipline_Mod
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Discipline_Mod", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Discipline_Mod_Free
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Discipline_Mod_Free", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The _Random and _Unique variants parallel the
			/// HUB_LevelUp_Forbidden_Discipline_Random and _Unique terms further down, but they are
			/// different keys and return different entries.
			/// </summary>
			public static string Game_NewGame_Discipline_Mod_Random
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Discipline_Mod_Random", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Discipline_Mod_Unique
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Discipline_Mod_Unique", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Down_Modifier
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Down_Modifier", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Enhanced_Exploration
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Enhanced_Exploration", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Game_NewGame_ExtraSettings sorts before Game_NewGame_Extra_Fight because the entries
			/// follow ordinal key order, where 'S' precedes '_'. The order only helps locate
			/// entries and has no effect on behavior.
			/// </summary>
			public static string Game_NewGame_ExtraSettings
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_ExtraSettings", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Extra_Fight
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Extra_Fight", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The base Extra_Movement_Cost term is followed by three variants with the suffixes
			/// _CP, _Linear and _No. Each variant is its own key; reading the base property never
			/// returns a variant's text.
			/// </summary>
			public static string Game_NewGame_Extra_Movement_Cost
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Extra_Movement_Cost", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Extra_Movement_Cost_CP
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Extra_Movement_Cost_CP", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Extra_Movement_Cost_Linear
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Extra_Movement_Cost_Linear", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Extra_Movement_Cost_No
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Extra_Movement_Cost_No", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Game_NewGame_Extra_Necron and Game_NewGame_Necron_Life are unrelated keys despite
			/// the shared word. Each getter looks up only its own literal.
			/// </summary>
			public static string Game_NewGame_Extra_Necron
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Extra_Necron", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Glyph_Event
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Glyph_Event", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Ironman has a title term and a _Desc term, and Game_SaveIronmanName further down is
			/// a third, independent key. Changing one entry's text does not affect the others.
			/// </summary>
			public static string Game_NewGame_Ironman
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Ironman", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Ironman_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Ironman_Desc", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Narrative_Event
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Narrative_Event", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Necron_Life
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Necron_Life", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Permadeath title and _Desc pair is separate from the HUB_Permadeath_Defeat_Title
			/// and _Desc pair later in this class. All four are read through distinct literals.
			/// </summary>
			public static string Game_NewGame_Permadeath
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Permadeath", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Permadeath_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Permadeath_Desc", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Skill_Cooldown and Tech_Weapon_One follow the same lookup pattern as every other
			/// member. Any new entry added to this class should also use the "DlcHeretek/" prefix
			/// plus its exact property name, so the two stay in step.
			/// </summary>
			public static string Game_NewGame_Skill_Cooldown
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Skill_Cooldown", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_SkipTutorial
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_SkipTutorial", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Tech_Weapon_One
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Tech_Weapon_One", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Techpriest_Life
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Techpriest_Life", true, 0, true, false, null, null);
				}
			}

			public static string Game_NewGame_Up_Modifier
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_NewGame_Up_Modifier", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// This key begins with Game_ but not Game_NewGame_, so it sorts after all the
			/// Game_NewGame_ entries under ordinal ordering.
			/// </summary>
			public static string Game_SaveIronmanName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_SaveIronmanName", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Available and Disabled achievement texts are two separate terms; choosing
			/// between them is left to the caller.
			/// </summary>
			public static string Game_Settings_Achievement_Available
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_Settings_Achievement_Available", true, 0, true, false, null, null);
				}
			}

			public static string Game_Settings_Achievement_Disabled
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_Settings_Achievement_Disabled", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The load-failed and save-failed texts are separate keys, so each message can differ
			/// without any change to this code.
			/// </summary>
			public static string Game_WindowInfoLoadFailed
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_WindowInfoLoadFailed", true, 0, true, false, null, null);
				}
			}

			public static string Game_WindowInfoSaveFailed
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_WindowInfoSaveFailed", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The next group holds pause-window and settings-window texts (difficulty settings,
			/// run in background, analytics, the "Other" title) and a save-and-quit warning. Each
			/// is read with its own literal in the same way as above.
			/// </summary>
			public static string Game_WindowPause_Difficulty_Settings
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_WindowPause_Difficulty_Settings", true, 0, true, false, null, null);
				}
			}

			public static string Game_WindowSettingsRunInBackground
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_WindowSettingsRunInBackground", true, 0, true, false, null, null);
				}
			}

			public static string Game_WindowSettings_Analytics
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_WindowSettings_Analytics", true, 0, true, false, null, null);
				}
			}

			public static string Game_WindowSettings_Title_Other
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_WindowSettings_Title_Other", true, 0, true, false, null, null);
				}
			}

			public static string Game_WindowWarningSaveAndQuit
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Game_WindowWarningSaveAndQuit", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The HUB_ entries sort after every Game_ entry and before HUD_Omnispex, following the
			/// ordinal key order used throughout the class.
			/// </summary>
			public static string HUB_Customization_Skilltree_Random_Level_Up
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/HUB_Customization_Skilltree_Random_Level_Up", true, 0, true, false, null, null);
				}
			}

			public static string HUB_LevelUp_Forbidden_Discipline_Random
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/HUB_LevelUp_Forbidden_Discipline_Random", true, 0, true, false, null, null);
				}
			}

			public static string HUB_LevelUp_Forbidden_Discipline_Unique
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/HUB_LevelUp_Forbidden_Discipline_Unique", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// HUB_Mission_End_EnemyKilled and RwdTargetKilled further down are distinct keys.
			/// Reading one never yields the other's text.
			/// </summary>
			public static string HUB_Mission_End_EnemyKilled
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/HUB_Mission_End_EnemyKilled", true, 0, true, false, null, null);
				}
			}

			public static string HUB_Permadeath_Defeat_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/HUB_Permadeath_Defeat_Desc", true, 0, true, false, null, null);
				}
			}

			public static string HUB_Permadeath_Defeat_Title
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/HUB_Permadeath_Defeat_Title", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// HUD_Omnispex comes before HoldSkipIntroduction because ordinal comparison ranks the
			/// uppercase 'U' below the lowercase 'o'.
			/// </summary>
			public static string HUD_Omnispex
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/HUD_Omnispex", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// HoldSkipIntroduction and the later SkipIntroduction are separate terms. The getter
			/// that is read decides which of the two texts is returned.
			/// </summary>
			public static string HoldSkipIntroduction
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/HoldSkipIntroduction", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Keyboard_Escape and PressToContinue are looked up like every other entry; the text
			/// returned is whatever Get yields for the key at the time of the read.
			/// </summary>
			public static string Keyboard_Escape
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Keyboard_Escape", true, 0, true, false, null, null);
				}
			}

			public static string PressToContinue
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/PressToContinue", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The three Rwd-prefixed terms (ObjectiveUpdated, PositionUpdated, TargetKilled) are
			/// independent lookups that share only their prefix.
			/// </summary>
			public static string RwdObjectiveUpdated
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/RwdObjectiveUpdated", true, 0, true, false, null, null);
				}
			}

			public static string RwdPositionUpdated
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/RwdPositionUpdated", true, 0, true, false, null, null);
				}
			}

			public static string RwdTargetKilled
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/RwdTargetKilled", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Skill_ entries use suffixes such as Name, Desc and Buff. Not every skill has all
			/// three: AuguryOfDeath has all three, while CogOccultaris has only a Desc term here.
			/// Each suffix is its own key, read by its own call.
			/// </summary>
			public static string Skill_ApplyAcid
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_ApplyAcid", true, 0, true, false, null, null);
				}
			}

			public static string Skill_ApplyMoveReduce
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_ApplyMoveReduce", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Worked case: reading Skill_AuguryOfDeathBuff calls Get with
			/// "DlcHeretek/Skill_AuguryOfDeathBuff". The Desc and Name properties of the same skill
			/// make two further, separate calls.
			/// </summary>
			public static string Skill_AuguryOfDeathBuff
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_AuguryOfDeathBuff", true, 0, true, false, null, null);
				}
			}

			public static string Skill_AuguryOfDeathDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_AuguryOfDeathDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_AuguryOfDeathName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_AuguryOfDeathName", true, 0, true, false, null, null);
				}
			}

			public static string Skill_CogOccultarisDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_CogOccultarisDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_CorruptedTechnologyDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_CorruptedTechnologyDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_CorruptedTechnologyName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_CorruptedTechnologyName", true, 0, true, false, null, null);
				}
			}

			public static string Skill_CriticalStrikeDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_CriticalStrikeDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_CriticalStrikeName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_CriticalStrikeName", true, 0, true, false, null, null);
				}
			}

			public static string Skill_KnowledgeBuff
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_KnowledgeBuff", true, 0, true, false, null, null);
				}
			}

			public static string Skill_KnowledgeDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_KnowledgeDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_KnowledgeName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_KnowledgeName", true, 0, true, false, null, null);
				}
			}

			public static string Skill_LivingMetalDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_LivingMetalDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_LivingMetalName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_LivingMetalName", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Skill_PerformRangeAttackCircleArea has no Name, Desc or Buff suffix. Like every
			/// other entry, it is a single literal key.
			/// </summary>
			public static string Skill_PerformRangeAttackCircleArea
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_PerformRangeAttackCircleArea", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Skill_PhaseShifterAllDesc and Skill_PhaseShifterDesc are two distinct keys. Neither
			/// has a matching Name term in this class.
			/// </summary>
			public static string Skill_PhaseShifterAllDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_PhaseShifterAllDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_PhaseShifterDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_PhaseShifterDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_ReanimationProtocolDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_ReanimationProtocolDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_ReanimationProtocolName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_ReanimationProtocolName", true, 0, true, false, null, null);
				}
			}

			public static string Skill_RepeatingStrikeBuff
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_RepeatingStrikeBuff", true, 0, true, false, null, null);
				}
			}

			public static string Skill_RepeatingStrikeDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_RepeatingStrikeDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_RepeatingStrikeName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_RepeatingStrikeName", true, 0, true, false, null, null);
				}
			}

			public static string Skill_RestorationProtocolDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_RestorationProtocolDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_RestorationProtocolName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_RestorationProtocolName", true, 0, true, false, null, null);
				}
			}

			public static string Skill_ShadowWalkDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_ShadowWalkDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_ShadowWalkName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_ShadowWalkName", true, 0, true, false, null, null);
				}
			}

			public static string Skill_StealthBuff
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_StealthBuff", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Skill_StealthBuff_Critical is a separate key from Skill_StealthBuff, so the two
			/// texts can be fetched and shown independently.
			/// </summary>
			public static string Skill_StealthBuff_Critical
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_StealthBuff_Critical", true, 0, true, false, null, null);
				}
			}

			public static string Skill_StealthDesc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_StealthDesc", true, 0, true, false, null, null);
				}
			}

			public static string Skill_StealthName
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Skill_StealthName", true, 0, true, false, null, null);
				}
			}

			public static string SkipIntroduction
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/SkipIntroduction", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// SkipSequence is another independent skip-related term, beside SkipIntroduction and
			/// HoldSkipIntroduction.
			/// </summary>
			public static string SkipSequence
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/SkipSequence", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Five Tech*Navigation terms follow: Canticles, Ship, Support, Troops and Weapons.
			/// Each returns only its own entry.
			/// </summary>
			public static string TechCanticlesNavigation
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/TechCanticlesNavigation", true, 0, true, false, null, null);
				}
			}

			public static string TechShipNavigation
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/TechShipNavigation", true, 0, true, false, null, null);
				}
			}

			public static string TechSupportNavigation
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/TechSupportNavigation", true, 0, true, false, null, null);
				}
			}

			public static string TechTroopsNavigation
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/TechTroopsNavigation", true, 0, true, false, null, null);
				}
			}

			public static string TechWeaponsNavigation
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/TechWeaponsNavigation", true, 0, true, false, null, null);
				}
			}

			public static string UI_ErrorAlreadyUsedInBattle
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/UI_ErrorAlreadyUsedInBattle", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Unit_ names are four separate terms. The two Xenarite entries are told apart
			/// only by their _Servitor and _Techpriest suffixes.
			/// </summary>
			public static string Unit_SicarianInfiltrator
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Unit_SicarianInfiltrator", true, 0, true, false, null, null);
				}
			}

			public static string Unit_SicarianRustalker
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Unit_SicarianRustalker", true, 0, true, false, null, null);
				}
			}

			public static string Unit_Xenarite_Servitor
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Unit_Xenarite_Servitor", true, 0, true, false, null, null);
				}
			}

			public static string Unit_Xenarite_Techpriest
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/Unit_Xenarite_Techpriest", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The X1_ entries use keys such as
			/// X1_Evt_&lt;event&gt;_Dia_&lt;dialogue&gt;_Desc_&lt;line&gt; and
			/// _Opt_&lt;option&gt;_Name or _Desc. These are fixed properties and are never built
			/// from numbers: a number combination not listed here has no property.
			/// </summary>
			public static string X1_Description
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Description", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Dialogue 1 of event 1 has four Desc lines. Later dialogues have fewer (Dia_2 has
			/// two, Dia_3 and Dia_4 have three each), and each line is a separate lookup.
			/// </summary>
			public static string X1_Evt_1_Dia_1_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_1_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Desc_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_1_Desc_3
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Desc_3", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_1_Desc_4
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Desc_4", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Options come as Name and Desc pairs, with three options in dialogue 1 of each of the
			/// three events here. Worked case: X1_Evt_1_Dia_1_Opt_2_Name reads the key
			/// "DlcHeretek/X1_Evt_1_Dia_1_Opt_2_Name".
			/// </summary>
			public static string X1_Evt_1_Dia_1_Opt_1_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Opt_1_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_1_Opt_1_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Opt_1_Name", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_1_Opt_2_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Opt_2_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_1_Opt_2_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Opt_2_Name", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_1_Opt_3_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Opt_3_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_1_Opt_3_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_1_Opt_3_Name", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_2_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_2_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_2_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_2_Desc_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_3_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_3_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_3_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_3_Desc_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_3_Desc_3
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_3_Desc_3", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_4_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_4_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_4_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_4_Desc_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_1_Dia_4_Desc_3
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Dia_4_Desc_3", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// X1_Evt_1_Name sorts after all of event 1's Dia_ entries because 'D' precedes 'N' in
			/// ordinal order. The same holds for the Name terms of events 2 and 3.
			/// </summary>
			public static string X1_Evt_1_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_1_Name", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Event 2 has a single Desc line in dialogue 1, unlike event 1's four, followed by the
			/// same three option pairs.
			/// </summary>
			public static string X1_Evt_2_Dia_1_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_1_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_1_Opt_1_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_1_Opt_1_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_1_Opt_1_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_1_Opt_1_Name", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_1_Opt_2_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_1_Opt_2_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_1_Opt_2_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_1_Opt_2_Name", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_1_Opt_3_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_1_Opt_3_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_1_Opt_3_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_1_Opt_3_Name", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Dialogues 2, 3 and 4 of event 2 each have exactly two Desc lines in this class.
			/// </summary>
			public static string X1_Evt_2_Dia_2_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_2_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_2_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_2_Desc_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_3_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_3_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_3_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_3_Desc_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_4_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_4_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Dia_4_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Dia_4_Desc_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_2_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_2_Name", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Event 3 repeats the layout of event 2 for dialogue 1: one Desc line followed by
			/// three Name and Desc option pairs.
			/// </summary>
			public static string X1_Evt_3_Dia_1_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_1_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_1_Opt_1_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_1_Opt_1_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_1_Opt_1_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_1_Opt_1_Name", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_1_Opt_2_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_1_Opt_2_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_1_Opt_2_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_1_Opt_2_Name", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_1_Opt_3_Desc
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_1_Opt_3_Desc", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_1_Opt_3_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_1_Opt_3_Name", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_2_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_2_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_2_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_2_Desc_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_3_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_3_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Dia_3_Desc_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_3_Desc_2", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Dialogue 4 of event 3 has only a Desc_1 line here, so there is no
			/// X1_Evt_3_Dia_4_Desc_2 property to read.
			/// </summary>
			public static string X1_Evt_3_Dia_4_Desc_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Dia_4_Desc_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Evt_3_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Evt_3_Name", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// X1_Fail is a single key, separate from the five numbered X1_Lose_ terms that follow
			/// it.
			/// </summary>
			public static string X1_Fail
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Fail", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// X1_Lose_1 through X1_Lose_5 are five independent keys. None of them is derived from
			/// an index at run time.
			/// </summary>
			public static string X1_Lose_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Lose_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Lose_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Lose_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Lose_3
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Lose_3", true, 0, true, false, null, null);
				}
			}

			public static string X1_Lose_4
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Lose_4", true, 0, true, false, null, null);
				}
			}

			public static string X1_Lose_5
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Lose_5", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// X1_Map_1 through X1_Map_4 are four fixed terms read the same way; no property exists
			/// for any higher number.
			/// </summary>
			public static string X1_Map_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Map_1", true, 0, true, false, null, null);
				}
			}

			public static string X1_Map_2
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Map_2", true, 0, true, false, null, null);
				}
			}

			public static string X1_Map_3
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Map_3", true, 0, true, false, null, null);
				}
			}

			public static string X1_Map_4
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Map_4", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// X1_Name is separate from X1_Description near the top of the X1_ group, even though
			/// the two sit apart in the ordinal order.
			/// </summary>
			public static string X1_Name
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Name", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// X1_Objective_1 is the only objective term in this class, so a caller wanting another
			/// objective text finds no property for it here.
			/// </summary>
			public static string X1_Objective_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Objective_1", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// X1_Start_1 is the last entry in ordinal order. Like all the others, it returns Get's
			/// result for its literal key without storing it.
			/// </summary>
			public static string X1_Start_1
			{
				get
				{
					return ScriptLocalization.Get("DlcHeretek/X1_Start_1", true, 0, true, false, null, null);
				}
			}
		}
	}
}
