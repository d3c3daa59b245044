/*
 * Unit data for the Kataphron type. Its serialization hooks do nothing. The prefab, localized name
 * and deployment cost come from baseData. CreateEntity gives the runtime Kataphron the shared
 * asset as RefData and its own cloned copy as baseData.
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
	public class KataphronData : EntityData {
		public KataphronData() {
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
		}

		public override int GetDeploymentCognitionCost() {
			// Only a KataphronDataBase carries a deployment cost; any other base data gives 0.
			KataphronDataBase kataphronBase = baseData as KataphronDataBase;
			if(kataphronBase != null)
				return kataphronBase.cognitionPointCostDeployment;
			return 0;
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		public override string GetName() {
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			Kataphron entity = new Kataphron();
			((IEntity)entity).RefData = baseData;
			// The cloned copy lets this entity's stats change without affecting the shared asset
			// or other entities.
			entity.baseData = Object.Instantiate(baseData as KataphronDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
