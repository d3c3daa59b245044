namespace Mechanicus.Dungeon.Blackbox
{
	/// <summary>
	/// One entry of the battle's turn order: a unit's turn, a timed buff or the end of the turn.
	/// Entries are played by initiative and saved with the battle state.
	/// </summary>
	public interface ITurnEntity
	{
		/// <summary>
		/// True once the entry has been pushed back in the current turn.
		/// </summary>
		bool IsDelayed { get; }

		/// <summary>
		/// The entry's initiative; entries whose place is not fixed by an initiative of their own,
		/// such as the end of the turn, answer defaultInitiative.
		/// </summary>
		int GetInitiative(int defaultInitiative = 0);
	}
}
