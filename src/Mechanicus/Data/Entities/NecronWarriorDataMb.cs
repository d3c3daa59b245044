using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Scene binding between a necron warrior placed in a room and its entity.
	/// </summary>
	public class NecronWarriorDataMb : EntityDataMb<NodeNecronWarrior, NecronWarrior> {}
}
