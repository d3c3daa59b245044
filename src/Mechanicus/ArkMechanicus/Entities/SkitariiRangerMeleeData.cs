/*
 * Unit data for the melee Skitarii ranger. Its serialization hooks are empty. The deployment cost,
 * prefab and localized name come from baseData. CreateEntity makes a SkitariiRangerMelee that
 * holds the shared asset as RefData and a fresh clone as baseData.
 */
using ZenveVik.Utils;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.Data;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;
using System;

using Object = UnityEngine.Object;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.Entities {
	public class SkitariiRangerMeleeData : EntityData {
		public SkitariiRangerMeleeData() {
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
		}

		public override int GetDeploymentCognitionCost() {
			// The cast needs a SkitariiRangerMeleeDataBase; a plain ranger base or any other type
			// gives 0.
			SkitariiRangerMeleeDataBase skitariiRangerMeleeBase = baseData as SkitariiRangerMeleeDataBase;
			if(skitariiRangerMeleeBase != null)
				return skitariiRangerMeleeBase.cognitionPointCostDeployment;
			return 0;
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		public override string GetName() {
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			SkitariiRangerMelee entity = new SkitariiRangerMelee();
			((IEntity)entity).RefData = baseData;
			// A per-entity clone, so runtime changes do not alter the shared asset or other units.
			entity.baseData = Object.Instantiate(baseData as SkitariiRangerMeleeDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
