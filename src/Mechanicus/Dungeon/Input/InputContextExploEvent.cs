using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// An event panel of the exploration is open: its choices by key or click, its closing, and
	/// the closing message of the expedition.
	/// </summary>
	public class InputContextExploEvent : InputContext
	{
		protected override void SetupInterpreters()
		{
			Add<InputInterpreterUIExploEvent>();
		}
	}
}
