/*
 * Binds NodeTacticalPointNecronArchive to the NecronTacticalPointCollectableArchive entity through
 * EntityDataMb's generic arguments and adds nothing else.
 */
using ZenveVik.Interfaces.Triggers;
using Sirenix.OdinInspector;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using UnityEngine.Playables;

namespace Mechanicus.Data.Entities
{
	public class NecronTacticalPointCollectableArchiveDataMb : EntityDataMb <NodeTacticalPointNecronArchive, NecronTacticalPointCollectableArchive> 
	{ }
}
