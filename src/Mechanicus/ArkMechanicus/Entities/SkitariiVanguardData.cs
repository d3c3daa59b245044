/*
 * Unit data for the Skitarii vanguard. Its serialization hooks do nothing. The prefab, translated
 * name and deployment cost come from baseData. CreateEntity builds a SkitariiVanguard with the
 * shared asset as RefData and a cloned copy as baseData.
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
	public class SkitariiVanguardData : EntityData {
		public SkitariiVanguardData() {
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
		}

		public override int GetDeploymentCognitionCost() {
			// Base data that is not a SkitariiVanguardDataBase yields a cost of 0.
			SkitariiVanguardDataBase skitariiVanguardBase = baseData as SkitariiVanguardDataBase;
			if(skitariiVanguardBase != null)
				return skitariiVanguardBase.cognitionPointCostDeployment;
			return 0;
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}
		
		public override string GetName() {
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			SkitariiVanguard entity = new SkitariiVanguard();
			((IEntity)entity).RefData = baseData;
			// The clone isolates this entity's stats, so the shared asset stays as authored.
			entity.baseData = Object.Instantiate(baseData as SkitariiVanguardDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
