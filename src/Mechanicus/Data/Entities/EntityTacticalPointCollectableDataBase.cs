/*
 * Abstract data base for tactical point collectables that adds nothing to EntityDataBase.
 */
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	public abstract class EntityTacticalPointCollectableDataBase : EntityDataBase
	{
	}
}
