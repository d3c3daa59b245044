namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A grid node that can be enabled, disabled and run by skills or by room and turn triggers.
	/// </summary>
	public interface INodeInteractive : INode
	{
	}
}
