/*
 * Serves as the main asset library: editor-assigned configs, default data for each controllable
 * unit type, sector configs, techpriest infos, blueprint lists and save screenshots, with lookups
 * over them. Sector queries search the sector config list by tileset. Reward picking starts in
 * GetRandomBlueprint. GetAvailableBlueprints chains the lazy weapon and backpack filters, which
 * test blueprint constraints and the save's weapon settings. GetRandomBlueprint then drops
 * excluded, unlocked or already picked entries and chooses by quality. Techpriest infos are handed
 * out in a cycle through a private cursor that the next and preview methods share.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.Platform;
using ZenveVik.Utils;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Saves;
using Mechanicus.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Libraries
{
	[ScriptExecutionAttribute(-9999)]
	public class MechanicusLibrary : AssetLibrary
	{
		#region PUBLIC
		public GameplayConfig gameplayConfig;
		public CanticleConfig canticleConfig;

		// main
		public CustomizationTechpriest customizationTechpriest;
		public TechpriestDataBase techpriestDefaultData;
		public NecronsConfig necronsConfig;
		public ServitorDataBase servitorDefaultData;
		public SkitariiRangerDataBase skitariiRangerDefaultData;
		public SkitariiRangerMeleeDataBase skitariiRangerMeleeDefaultData;
		public SkitariiVanguardDataBase skitariiVanguardDefaultData;
		public SkitariiVanguardMeleeDataBase skitariiVanguardMeleeDefaultData;
		public KataphronDataBase kataphronDefaultData;
		public KastelanRobotDataBase kastelanDefaultData;
		public SicarianInfiltratorDataBase sicarianInfiltratorDefaultData;
		public SicarianRustalkerDataBase sicarianRustalkerDefaultData;
		public Material techpriestDefaultClothMaterial;
		public SkillTree skillTreeConfig;
		public TechpriestXP techpriestXpConfig;

		// culture
		[AssetsOnly] public List<Blueprint> newGameBlueprints;
		[AssetsOnly] public List<TechpriestDataBase> newGameTechpriests;
		[AssetsOnly] public List<ShipSkill> newGameShipSkill;
		[AssetsOnly] public List<TroopBlueprint> newGameTroopBlueprint;


		#region METHODS

		[AssetsOnly]
		[SerializeField]
		private List<TechpriestInfo> techpriestInfos;

		[AssetsOnly]
		[SerializeField]
		private List<SectorConfig> sectorConfigs;

		[AssetsOnly] public SectorConfig agrolekhSector;
		[AssetsOnly] public SectorConfig ekropisSector;

		public Sprite GetSectorSprite(Room.TILESET sector)
		{
			// Returns the banner of the first config whose sector matches, or null when no config
			// covers that tileset.
			SectorConfig sectorConfig = sectorConfigs.Find((SectorConfig sc) => sc.sector == sector);
			if (sectorConfig != null)
			{
				return sectorConfig.sectorBanner;
			}

			return null;
		}

		public Color GetSectorColor(Room.TILESET sector)
		{
			SectorConfig sectorConfig = sectorConfigs.Find((SectorConfig sc) => sc.sector == sector);
			if (sectorConfig != null)
			{
				return sectorConfig.sectorColor;
			}

			// White is the fallback colour for a tileset with no config.
			return Color.white;
		}

		public SectorConfig GetSectorConfig(Room.TILESET sector)
		{
			// Null when no config matches.
			return sectorConfigs.Find((SectorConfig sc) => sc.sector == sector);
		}

		public List<SectorConfig> GetAllSectorConfigs()
		{
			return sectorConfigs;
		}

		[NotNull]
		public TechpriestInfo GetTechpriestInfo(int index)
		{
			// Negative indices clamp to the first entry. Larger ones wrap by subtracting the
			// count: with 4 infos, index 9 becomes 5 and then 1. The list must hold at least one
			// entry.
			if (index < 0)
			{
				index = 0;
			}

			while (index > techpriestInfos.Count - 1)
			{
				index -= techpriestInfos.Count;
			}

			return techpriestInfos[index];
		}

		[NotNull]
		public TechpriestInfo GetNextTechpriestInfo()
		{
			// The cursor wraps to the start once it passes the end, so infos are handed out in a
			// repeating cycle.
			if (currentInfoIndex >= techpriestInfos.Count)
			{
				currentInfoIndex = 0;
			}

			TechpriestInfo techpriestInfo = techpriestInfos[currentInfoIndex];
			// Advancing after the read means this call returns the entry at the old cursor and the
			// next call returns the one after it.
			currentInfoIndex++;
			return techpriestInfo;
		}

		[NotNull]
		public TechpriestInfo GetNextTechpriestInfoPreview()
		{
			// Mirrors GetNextTechpriestInfo's wrap without moving the cursor, so a preview
			// followed by a real call returns the same info.
			if (currentInfoIndex >= techpriestInfos.Count)
			{
				return techpriestInfos[0];
			}

			TechpriestInfo techpriestInfo = techpriestInfos[currentInfoIndex];
			return techpriestInfo;
		}

		public int GetIndexTechpriestInfo(TechpriestInfo info)
		{
			// Returns -1 when the info is not in the list.
			return techpriestInfos.IndexOf(info);
		}

		public EntityControllableDataBase GetDefaultDataBase(EntityDataBase.TYPE entity)
		{
			switch (entity)
			{
				case EntityDataBase.TYPE.TECHPRIEST:
					return techpriestDefaultData;
				case EntityDataBase.TYPE.SERVITOR:
					return servitorDefaultData;
				case EntityDataBase.TYPE.SKITARII_RANGER:
					return skitariiRangerDefaultData;
				case EntityDataBase.TYPE.SKITARII_RANGER_MELEE:
					return skitariiRangerMeleeDefaultData;
				case EntityDataBase.TYPE.SKITARII_VANGUARD:
					return skitariiVanguardDefaultData;
				case EntityDataBase.TYPE.SKITARII_VANGUARD_MELEE:
					return skitariiVanguardMeleeDefaultData;
				case EntityDataBase.TYPE.KATAPHRON:
					return kataphronDefaultData;
				case EntityDataBase.TYPE.KASTELAN_ROBOT:
					return kastelanDefaultData;
				case EntityDataBase.TYPE.SICARIAN_INFILTRATOR:
					return sicarianInfiltratorDefaultData;
				case EntityDataBase.TYPE.SICARIAN_RUSTALKER:
					return sicarianRustalkerDefaultData;
				// Only the ten types above have a default field, and any other type throws rather
				// than returning null.
				default:
					throw new Exception("Default data for the entity: " + entity + " missing!");
			}
		}

		[AssetsOnly]
		[SerializeField]
		private List<Blueprint> weaponBlueprints;

		[AssetsOnly]
		public Blueprint arcScourgeBlueprint;

		[AssetsOnly]
		public Blueprint powerAxeXenosDlcBonusBlueprint;

		public Blueprint GetRandomBlueprint(float quality, bool isWeapon, bool isBackpack, List<Blueprint> excluded = null)
		{
			List<Blueprint> aboveBlueprints = new List<Blueprint>();
			List<Blueprint> inBlueprints = new List<Blueprint>();
			List<Blueprint> belowBlueprints = new List<Blueprint>();

			// The quality window's half-width comes from the gameplay config of the registered
			// MechanicusLibrary.
			float interval = AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.rewardRandomInterval;

			IEnumerable<Blueprint> availableBlueprints = GetAvailableBlueprints(isWeapon, isBackpack);
			foreach (Blueprint blueprint in availableBlueprints)
			{
				if (excluded != null && excluded.Contains(blueprint))
				{
					continue;
				}

				// Blueprints the player already owns are never offered again.
				if (blueprint.IsUnlocked())
				{
					continue;
				}

				// A blueprint with a prerequisite is offered only once that prerequisite is
				// unlocked and not already picked in the story save.
				if (blueprint.requireBlueprint != null)
				{
					if (!blueprint.requireBlueprint.IsUnlocked())
					{
						continue;
					}

					if (SaveManager.Get().dataArk.story.BlueprintAlreadyPicked(blueprint.requireBlueprint))
					{
						continue;
					}
				}

				if (SaveManager.Get().dataArk.story.BlueprintAlreadyPicked(blueprint))
				{
					continue;
				}

				// The entries are bucketed around the requested quality. With quality 5 and
				// interval 1, 3.5 lands in aboveBlueprints (under the window), 5.5 in
				// inBlueprints, and 6.5 in belowBlueprints (over the window).
				if (blueprint.quality < quality - interval)
					aboveBlueprints.Add(blueprint);
				else if (blueprint.quality >= quality - interval && blueprint.quality <= quality + interval)
					inBlueprints.Add(blueprint);
				else if (blueprint.quality > quality + interval)
					belowBlueprints.Add(blueprint);
			}

			// A random entry from inside the window wins. Failing that, the highest-quality entry
			// under the window is used, then the lowest-quality entry over it. Null means nothing
			// passed the filters.
			if (inBlueprints.Count > 0)
			{
				inBlueprints.Shuffle();
				return inBlueprints.First();
			}

			if (aboveBlueprints.Count > 0)
			{
				return aboveBlueprints.OrderByDescending(blueprint => blueprint.quality).First();
			}

			if (belowBlueprints.Count > 0)
			{
				return belowBlueprints.OrderBy(blueprint => blueprint.quality).First();
			}

			return null;
		}

		private IEnumerable<Blueprint> GetWeaponBlueprints()
		{
			foreach (Blueprint blueprint in weaponBlueprints)
			{
				// Weapon entries must pass both the constraint check and the save's weapon
				// settings.
				if (!IsBlueprintAvailable(blueprint))
				{
					continue;
				}
				yield return blueprint;
			}
		}

		private IEnumerable<Blueprint> GetBackpackBlueprints()
		{
			foreach (Blueprint blueprint in backpackBlueprints)
			{
				// Backpack entries are filtered by constraint only, not by the weapon settings.
				if (!ConstraintIsAvailable(blueprint.contraint))
				{
					continue;
				}
				yield return blueprint;
			}
		}

		private bool IsBlueprintAvailable(Blueprint blueprint)
		{
			// A missing save, ark data or settings makes every blueprint unavailable.
			if (blueprint == null || SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null)
				return false;

			if (!ConstraintIsAvailable(blueprint.contraint))
			{
				return false;
			}

			// Weapon setting 1 keeps only non-weapons and ranged weapons, and setting 2 keeps only
			// non-weapons and melee weapons. Any other value applies no type filter.
			if (SaveManager.Get().dataArk.Settings.AvailableWeapon == 1 && blueprint.weaponType != Blueprint.WEAPON_TYPE.NONE && blueprint.weaponType != Blueprint.WEAPON_TYPE.RANGE)
			{
				return false;
			}

			if (SaveManager.Get().dataArk.Settings.AvailableWeapon == 2 && blueprint.weaponType != Blueprint.WEAPON_TYPE.NONE && blueprint.weaponType != Blueprint.WEAPON_TYPE.MELEE)
			{
				return false;
			}

			// When area-of-effect weapons are switched off in the settings, blueprints flagged as
			// AoE are rejected.
			if (!SaveManager.Get().dataArk.Settings.AoeWeapon && blueprint.isWeaponAoe)
			{
				return false;
			}

			return true;
		}

		public void UnlockBlueprint(Blueprint blueprint)
		{
			// Does nothing, without error, for a blueprint the current settings or constraints
			// rule out.
			if (!IsBlueprintAvailable(blueprint))
			{
				return;
			}

			SaveManager.Get().dataArk.tech.UnlockBlueprint(blueprint);
		}

		[AssetsOnly]
		public List<ShipSkill> randomShipSkills;

		[AssetsOnly]
		public List<ShipSkillAddTechpriest> techpriestShipSkills;

		[SerializeField]
		[AssetsOnly]
		private List<Blueprint> backpackBlueprints;

		private IEnumerable<Blueprint> GetAvailableBlueprints(bool isWeapon, bool isBackpack)
		{
			// With neither flag set, weapons and then backpacks are yielded. Setting both flags
			// yields the same sequence. Being an iterator, the save settings are read only when
			// the result is enumerated.
			if (!isWeapon && !isBackpack)
			{
				foreach (Blueprint blueprint in GetWeaponBlueprints())
				{
					yield return blueprint;
				}
				foreach (Blueprint blueprint in GetBackpackBlueprints())
				{
					yield return blueprint;
				}

				yield break;
			}

			if (isWeapon)
			{
				foreach (Blueprint blueprint in GetWeaponBlueprints())
				{
					yield return blueprint;
				}
			}

			if (isBackpack)
			{
				foreach (Blueprint blueprint in GetBackpackBlueprints())
				{
					yield return blueprint;
				}
			}
		}

		[SerializeField]
		[AssetsOnly]
		private List<TroopBlueprint> allTroopBlueprints;

		public IEnumerable<TroopBlueprint> GetAvailableTroopBlueprints()
		{
			foreach (TroopBlueprint blueprint in allTroopBlueprints)
			{
				if (!ConstraintIsAvailable(blueprint.contraint))
				{
					continue;
				}
				yield return blueprint;
			}
		}

		[CanBeNull]
		public TroopBlueprint GetTroopBlueprint(EntityControllableDataBase data)
		{
			foreach (TroopBlueprint troopBlueprint in allTroopBlueprints)
			{
				// Matches by reference against each troop's data and returns the first hit, or
				// null.
				if (troopBlueprint.troop == data)
				{
					return troopBlueprint;
				}
			}

			return null;
		}

		public bool ConstraintIsAvailable(Blueprint.CONSTRAINT constraint)
		{
			switch (constraint)
			{
				case Blueprint.CONSTRAINT.NONE:
					return true;
				case Blueprint.CONSTRAINT.DLC_HERETEK:
					// The Heretek content counts only when the platform reports the DLC as owned
					// and the save has it enabled.
					if (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK) && SaveManager.Get().dataArk.Settings.HeretekDlc)
					{
						return true;
					}

					return false;
				default:
					// Constraints without a case here are treated as available.
					return true;
			}
		}

		// UI
		public Sprite saveHubScreenshot;
		public Sprite saveExplorationScreenshot;
		public Sprite saveEkropisScreenshot;
		public Sprite saveAgrolekhScreenshot;
		public Sprite saveUbjaoScreenshot;
		public Sprite saveNeftuskScreenshot;
		public Sprite saveMhelobScreenshot;
		public Sprite saveSzaregonScreenshot;
		public Sprite saveArkMechanicusScreenshot;

		/// <summary>
		/// Cursor for GetNextTechpriestInfo. It is private and not serialized, so it is not stored
		/// with the asset.
		/// </summary>
		private int currentInfoIndex;

		#endregion

		#endregion
	}
}
