namespace ZenveVik.Interfaces.Triggers
{
	/// <summary>
	/// Separate from ZenveVik.GameSystems.Utils.EventTriggers.IInitializable; one does not satisfy
	/// the other.
	/// </summary>
	public interface IInitializable
	{
		void Initialize();
	}
}
