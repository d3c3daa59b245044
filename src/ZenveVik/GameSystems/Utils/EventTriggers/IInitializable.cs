namespace ZenveVik.GameSystems.Utils.EventTriggers
{
	/// <summary>
	/// Same shape as ZenveVik.Interfaces.Triggers.IInitializable, but a distinct type.
	/// </summary>
	public interface IInitializable
	{
		void Initialize();
	}
}
