using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node that carries buffs. Buff tasks also reach its attributes and its owning player
	/// through this interface.
	/// </summary>
	public interface INodeBuffable : INodePlayer, INodeAttributable
	{
		BuffContainer GetBuffs();
	}
}
