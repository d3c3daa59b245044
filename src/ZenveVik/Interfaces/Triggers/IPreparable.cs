/*
 * Contract for objects with a Prepare step.
 */
namespace ZenveVik.Interfaces.Triggers
{
	public interface IPreparable
	{
		void Prepare();
	}
}
