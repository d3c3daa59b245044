/*
 * Binds NodeServoskull to the Servoskull entity through EntityDataMb's generic arguments.
 */
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Data.Entities
{
	public class ServoskullDataMb : EntityDataMb<NodeServoskull, Servoskull> {}
}
