using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A unit that takes turns: it is skillable, playable, movable and equipped.
	/// </summary>
	public interface INodeControllable : INodeSkillable, INodePlayable, INodeMovable, IEquipable
	{
	}
}
