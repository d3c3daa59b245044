/*
 * Abstract base for tactical point collectable entities, pairing a data type with a node component
 * that implements INodeTacticalPointCollectable.
 */
using UnityEngine;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Data.Equipments;

namespace Mechanicus.Data.Entities
{
	public abstract class EntityTacticalPointCollectable<T, U> : Entity<T, U> where T : EntityTacticalPointCollectableDataBase where U : Component, INodeTacticalPointCollectable
	{
	}
}
