/*
 * Describes a melee skitarii vanguard whose deployment cost, prefab and translated name all come
 * from its base asset; CreateEntity turns it into a runtime SkitariiVanguardMelee, and both
 * serialization hooks are left empty.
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
	/// <summary>
	/// Melee skitarii vanguard data; cost and the runtime entity come from a
	/// SkitariiVanguardMeleeDataBase.
	/// </summary>
	public class SkitariiVanguardMeleeData : EntityData {
		public SkitariiVanguardMeleeData() {
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
		}

		public override int GetDeploymentCognitionCost() {
			SkitariiVanguardMeleeDataBase skitariiVanguardMeleeBase = baseData as SkitariiVanguardMeleeDataBase;
			// Returns 0 when baseData is not a SkitariiVanguardMeleeDataBase.
			if(skitariiVanguardMeleeBase != null)
				return skitariiVanguardMeleeBase.cognitionPointCostDeployment;
			return 0;
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		public override string GetName() {
			// The asset's unitName is used as a term and translated again on every call.
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			SkitariiVanguardMelee entity = new SkitariiVanguardMelee();
			((IEntity)entity).RefData = baseData;
			// RefData keeps the shared asset while baseData gets its own clone, so changes made to
			// the entity's copy leave the asset untouched.
			entity.baseData = Object.Instantiate(baseData as SkitariiVanguardMeleeDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
