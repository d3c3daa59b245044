/*
 * Unit data for the Sicarian rustalker. Its serialization hooks are empty. The deployment cost,
 * prefab and localized name come from baseData. CreateEntity makes a SicarianRustalker whose
 * RefData is the shared asset and whose baseData is a clone of it.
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
	public class SicarianRustalkerData : EntityData {
		public SicarianRustalkerData() {
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
		}

		public override int GetDeploymentCognitionCost() {
			// Base data of any other type makes the cast null, and the cost falls back to 0.
			SicarianRustalkerDataBase sicarianRustalkerBase = baseData as SicarianRustalkerDataBase;
			if(sicarianRustalkerBase != null)
				return sicarianRustalkerBase.cognitionPointCostDeployment;
			return 0;
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		public override string GetName() {
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			SicarianRustalker entity = new SicarianRustalker();
			((IEntity)entity).RefData = baseData;
			// Each runtime entity gets its own cloned copy, so changing it does not change the
			// shared asset.
			entity.baseData = Object.Instantiate(baseData as SicarianRustalkerDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
