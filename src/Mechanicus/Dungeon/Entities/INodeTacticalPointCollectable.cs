namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node holding tactical points that hackers and servoskulls collect.
	/// </summary>
	public interface INodeTacticalPointCollectable : INode
	{
		int GetTacticalPoint();
	}
}
