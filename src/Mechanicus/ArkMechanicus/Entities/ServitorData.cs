/*
 * Unit data for servitors. Its serialization hooks are empty. The deployment cost, the spawned
 * prefab and the translated name all come from baseData. CreateEntity builds a Servitor that keeps
 * the shared asset as RefData and gets a cloned copy as baseData.
 */
using System;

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


using Object = UnityEngine.Object;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.Entities
{
	public class ServitorData : EntityData
	{
		public ServitorData()
		{
		}

		protected override void OnSerializing()
		{
		}

		protected override void OnDeserialized()
		{
		}

		public override int GetDeploymentCognitionCost()
		{
			// A failed cast, meaning base data of another type, gives a cost of 0 and not an
			// exception.
			ServitorDataBase servitorBase = baseData as ServitorDataBase;

			if (servitorBase != null)
				return servitorBase.cognitionPointCostDeployment;
			
			return 0;
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		public override string GetName() {
			return I2LocalizationManager.TranslateAndFormat(baseData.unitName);
		}

		public override IEntityMechanicus CreateEntity() {
			Servitor entity = new Servitor();
			((IEntity)entity).RefData = baseData;
			// Cloning keeps the shared asset unchanged when this runtime entity changes its copy.
			entity.baseData = Object.Instantiate(baseData as ServitorDataBase);
			return entity as IEntityMechanicus;
		}
	}
}
