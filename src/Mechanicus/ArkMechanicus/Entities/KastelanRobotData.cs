/*
 * Unit data for the Kastelan robot type. Its serialization hooks do nothing. Cost, prefab and name
 * come from the shared base data. CreateEntity builds the runtime entity: RefData points at the
 * shared asset, and baseData is its own cloned copy.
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
	public class KastelanRobotData : EntityData {
		public KastelanRobotData() {
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
		}

		public override int GetDeploymentCognitionCost() {
			// If baseData is not a KastelanRobotDataBase, the cast gives null and the cost is 0.
			KastelanRobotDataBase kastelanRobotBase = baseData as KastelanRobotDataBase;
			if(kastelanRobotBase != null)
				return kastelanRobotBase.cognitionPointCostDeployment;
			return 0;
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		public override string GetName() {
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			KastelanRobot entity = new KastelanRobot();
			((IEntity)entity).RefData = baseData;
			// Instantiate clones the asset, so runtime changes to this copy do not reach the
			// shared base asset kept in RefData.
			entity.baseData = Object.Instantiate(baseData as KastelanRobotDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
