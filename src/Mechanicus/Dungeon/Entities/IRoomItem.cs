namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Something of a battle room that keeps running while the battle is shown (a moving
	/// platform, a mechanism); it is stopped when the battle is left.
	/// </summary>
	public interface IRoomItem
	{
		void Deactivate();
	}
}
