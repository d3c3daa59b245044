/*
 * Exposes the interface terms under the "UI/" prefix as read-only static properties of a nested
 * class of ScriptLocalization. No getter holds a field: on every read it passes its literal term
 * to ScriptLocalization.Get with the same six trailing arguments, so a caller gets whatever Get
 * returns at that moment. The properties run in ordinal order of their names, which is also the
 * order of their terms.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Nested in the partial ScriptLocalization, these members are reached as
		/// ScriptLocalization.UI.Name; the class has no fields, so nothing here needs setup or
		/// reset.
		/// </summary>
		public static class UI
		{
			/// <summary>
			/// Every property below repeats this shape, and nothing builds the key from the
			/// property name, so a new property needs its own literal term, written as "UI/" plus
			/// the term name.
			/// </summary>
			public static string BtnCancel
			{
				get
				{
					// The six trailing arguments are fixed and are the same in all three
					// categories, so a change to how terms are fetched means editing each getter
					// one by one.
					return ScriptLocalization.Get("UI/BtnCancel", true, 0, true, false, null, null);
				}
			}

			public static string BtnCanticles
			{
				get
				{
					return ScriptLocalization.Get("UI/BtnCanticles", true, 0, true, false, null, null);
				}
			}

			public static string BtnClose
			{
				get
				{
					return ScriptLocalization.Get("UI/BtnClose", true, 0, true, false, null, null);
				}
			}

			public static string BtnDelayTurn
			{
				get
				{
					return ScriptLocalization.Get("UI/BtnDelayTurn", true, 0, true, false, null, null);
				}
			}

			public static string BtnDisciplines
			{
				get
				{
					return ScriptLocalization.Get("UI/BtnDisciplines", true, 0, true, false, null, null);
				}
			}

			public static string BtnEndTurn
			{
				get
				{
					return ScriptLocalization.Get("UI/BtnEndTurn", true, 0, true, false, null, null);
				}
			}

			public static string BtnNoosphereDescription
			{
				get
				{
					return ScriptLocalization.Get("UI/BtnNoosphereDescription", true, 0, true, false, null, null);
				}
			}

			public static string BtnValidate
			{
				get
				{
					return ScriptLocalization.Get("UI/BtnValidate", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Btn_Skill_Cooldown keeps its underscores in the term as well, and ordinal order puts
			/// it after BtnValidate because '_' sorts after the uppercase letters.
			/// </summary>
			public static string Btn_Skill_Cooldown
			{
				get
				{
					return ScriptLocalization.Get("UI/Btn_Skill_Cooldown", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// CharacCriticalShort, CharacDamageShort and CharacMovementShort are keys of their
			/// own, separate from Stat_AttributeCritical, Stat_AttributeDamage and
			/// Stat_AttributeMovementRangeMax below, so each of the six is looked up on its own.
			/// </summary>
			public static string CharacCriticalShort
			{
				get
				{
					return ScriptLocalization.Get("UI/CharacCriticalShort", true, 0, true, false, null, null);
				}
			}

			public static string CharacDamageShort
			{
				get
				{
					return ScriptLocalization.Get("UI/CharacDamageShort", true, 0, true, false, null, null);
				}
			}

			public static string CharacMovementShort
			{
				get
				{
					return ScriptLocalization.Get("UI/CharacMovementShort", true, 0, true, false, null, null);
				}
			}

			public static string ClickToContinue
			{
				get
				{
					return ScriptLocalization.Get("UI/ClickToContinue", true, 0, true, false, null, null);
				}
			}

			public static string DeployAtLeastTechPriest
			{
				get
				{
					return ScriptLocalization.Get("UI/DeployAtLeastTechPriest", true, 0, true, false, null, null);
				}
			}

			public static string DeployNakedConfirm
			{
				get
				{
					return ScriptLocalization.Get("UI/DeployNakedConfirm", true, 0, true, false, null, null);
				}
			}

			public static string DeployTroopsCostTooHigh
			{
				get
				{
					return ScriptLocalization.Get("UI/DeployTroopsCostTooHigh", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The six difficulty getters follow name order, so Hard comes before Medium and
			/// Very_Easy comes after Medium; their order here says nothing about how hard each
			/// level is.
			/// </summary>
			public static string Difficulty_Easy
			{
				get
				{
					return ScriptLocalization.Get("UI/Difficulty_Easy", true, 0, true, false, null, null);
				}
			}

			public static string Difficulty_Hard
			{
				get
				{
					return ScriptLocalization.Get("UI/Difficulty_Hard", true, 0, true, false, null, null);
				}
			}

			public static string Difficulty_Impossible
			{
				get
				{
					return ScriptLocalization.Get("UI/Difficulty_Impossible", true, 0, true, false, null, null);
				}
			}

			public static string Difficulty_Medium
			{
				get
				{
					return ScriptLocalization.Get("UI/Difficulty_Medium", true, 0, true, false, null, null);
				}
			}

			public static string Difficulty_Very_Easy
			{
				get
				{
					return ScriptLocalization.Get("UI/Difficulty_Very_Easy", true, 0, true, false, null, null);
				}
			}

			public static string Difficulty_Very_Hard
			{
				get
				{
					return ScriptLocalization.Get("UI/Difficulty_Very_Hard", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// These getters return the text exactly as Get gives it and add no arguments of their
			/// own, so any text that needs values is filled in afterwards, for example through the
			/// Format string extension.
			/// </summary>
			public static string ErrorNoAvailableTarget
			{
				get
				{
					return ScriptLocalization.Get("UI/ErrorNoAvailableTarget", true, 0, true, false, null, null);
				}
			}

			public static string ErrorNoTargetToHeal
			{
				get
				{
					return ScriptLocalization.Get("UI/ErrorNoTargetToHeal", true, 0, true, false, null, null);
				}
			}

			public static string ErrorNotEnoughCognition
			{
				get
				{
					return ScriptLocalization.Get("UI/ErrorNotEnoughCognition", true, 0, true, false, null, null);
				}
			}

			public static string StartBattle
			{
				get
				{
					return ScriptLocalization.Get("UI/StartBattle", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Stat_ terms form two runs, the Stat_Attribute ones and the Stat_..._Name ones.
			/// Stat_ArmorBroken_Name sorts ahead of the Attribute run and every other _Name term
			/// sorts after it, since "Ar" &lt; "At" &lt; "Au".
			/// </summary>
			public static string Stat_ArmorBroken_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_ArmorBroken_Name", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Attribute terms and the _Name terms differ in their whole key, so
			/// Stat_AttributeDamage and Stat_DamageDealt_Name are two separate lookups.
			/// </summary>
			public static string Stat_AttributeArmorEnergeticMax
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_AttributeArmorEnergeticMax", true, 0, true, false, null, null);
				}
			}

			public static string Stat_AttributeArmorPhysicalMax
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_AttributeArmorPhysicalMax", true, 0, true, false, null, null);
				}
			}

			public static string Stat_AttributeCritical
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_AttributeCritical", true, 0, true, false, null, null);
				}
			}

			public static string Stat_AttributeDamage
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_AttributeDamage", true, 0, true, false, null, null);
				}
			}

			public static string Stat_AttributeHPMax
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_AttributeHPMax", true, 0, true, false, null, null);
				}
			}

			public static string Stat_AttributeMovementRangeMax
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_AttributeMovementRangeMax", true, 0, true, false, null, null);
				}
			}

			public static string Stat_AugmentsEquiped_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_AugmentsEquiped_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_CPExtracted_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_CPExtracted_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_CriticalDealt_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_CriticalDealt_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_DamageDealt_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_DamageDealt_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_DamageSuffered_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_DamageSuffered_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_Death_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_Death_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_Deployments_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_Deployments_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_Dodge_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_Dodge_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_EnemiesKilled_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_EnemiesKilled_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_EnemiesScanned_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_EnemiesScanned_Name", true, 0, true, false, null, null);
				}
			}

			public static string Stat_Foot_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_Foot_Name", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// This is the last of the Stat_..._Name run; like every other getter, it reads "UI/"
			/// followed by its own name exactly.
			/// </summary>
			public static string Stat_Repair_Name
			{
				get
				{
					return ScriptLocalization.Get("UI/Stat_Repair_Name", true, 0, true, false, null, null);
				}
			}
		}
	}
}
