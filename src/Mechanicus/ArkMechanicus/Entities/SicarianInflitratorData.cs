/*
 * Unit data for the Sicarian infiltrator. Note that the data class is spelled
 * SicarianInflitratorData while the runtime type is SicarianInfiltrator. Its serialization hooks
 * do nothing. Cost, prefab and localized name come from baseData. CreateEntity pairs the shared
 * asset, as RefData, with a cloned copy, as baseData.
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
	public class SicarianInflitratorData : EntityData {
		public SicarianInflitratorData() {
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
		}

		public override int GetDeploymentCognitionCost() {
			// Returns 0 when baseData is not a SicarianInfiltratorDataBase.
			SicarianInfiltratorDataBase sicarianInfiltratorBase = baseData as SicarianInfiltratorDataBase;
			if(sicarianInfiltratorBase != null)
				return sicarianInfiltratorBase.cognitionPointCostDeployment;
			return 0;
		}
		
		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		public override string GetName() {
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			SicarianInfiltrator entity = new SicarianInfiltrator();
			((IEntity)entity).RefData = baseData;
			// A separate clone for each runtime entity, so the shared asset is left untouched.
			entity.baseData = Object.Instantiate(baseData as SicarianInfiltratorDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
