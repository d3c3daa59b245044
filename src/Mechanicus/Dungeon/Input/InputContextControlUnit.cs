using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// The player's unit waits for orders: skill bar, turn buttons and shortcuts, the roster, the
	/// overlay toggle and the menu.
	/// </summary>
	public class InputContextControlUnit : InputContext
	{
		protected override void SetupInterpreters()
		{
			Add<InputInterpreterGamepad>();
			Add<InputInterpreterUI>();
			Add<InputInterpreterUINodeControllableAction>();
			Add<InputInterpreterToogleNoosphere>();
		}
	}
}
