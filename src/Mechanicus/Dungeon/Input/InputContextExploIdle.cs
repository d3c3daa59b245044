using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Exploration map at rest: moving between rooms, starting the events of the room, opening the
	/// canticles and the menu.
	/// </summary>
	public class InputContextExploIdle : InputContext
	{
		protected override void SetupInterpreters()
		{
			Add<InputInterpreterGamepad>();
			Add<InputInterpreterUI>();
			Add<InputInterpreterUIExploIdle>();
			Add<InputInterpreterUICanticle>();
		}
	}
}
