/*
 * Archive data asset, created from the asset menu, that reports itself as a TACTICAL_POINT entity
 * and never as a troop.
 */
using UnityEngine;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.Entities
{
	[CreateAssetMenu(menuName = "Entities/TacticalPointCollectable/Archive/Base")]
	public class NecronTacticalPointCollectableArchiveDataBase : EntityTacticalPointCollectableDataBase
	{
		public override TYPE GetEntityType()
		{
			return TYPE.TACTICAL_POINT;
		}
		public override bool IsTroop()
		{
			return false;
		}
	}
}
