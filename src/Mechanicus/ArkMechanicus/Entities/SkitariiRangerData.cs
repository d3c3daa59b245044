/*
 * Unit data for the Skitarii ranger. Its serialization hooks do nothing. The cost, prefab and
 * translated name are read from baseData. CreateEntity builds a SkitariiRanger with the shared
 * asset as RefData and a private clone as baseData.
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
	public class SkitariiRangerData : EntityData {
		public SkitariiRangerData() {
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
		}

		public override int GetDeploymentCognitionCost() {
			// Only a SkitariiRangerDataBase has a deployment cost; anything else gives 0.
			SkitariiRangerDataBase skitariiRangerBase = baseData as SkitariiRangerDataBase;
			if(skitariiRangerBase != null)
				return skitariiRangerBase.cognitionPointCostDeployment;
			return 0;
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		public override string GetName() {
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			SkitariiRanger entity = new SkitariiRanger();
			((IEntity)entity).RefData = baseData;
			// Cloning separates this entity's working stats from the shared asset.
			entity.baseData = Object.Instantiate(baseData as SkitariiRangerDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
