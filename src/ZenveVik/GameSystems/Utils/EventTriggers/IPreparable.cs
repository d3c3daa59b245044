namespace ZenveVik.GameSystems.Utils.EventTriggers
{
	/// <summary>
	/// A distinct type from ZenveVik.Interfaces.Triggers.IPreparable despite the same member.
	/// </summary>
	public interface IPreparable
	{
		void Prepare();
	}
}
