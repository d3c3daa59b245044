using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// The awakening panel is shown: only its continue button counts.
	/// </summary>
	public class InputContextUINecronAwakening : InputContext
	{
		protected override void SetupInterpreters()
		{
			Add<InputInterpreterUINecronAwakening>();
		}
	}
}
