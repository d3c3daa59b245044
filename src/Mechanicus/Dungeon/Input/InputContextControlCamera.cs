using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Camera control: dragging, screen edges, pan and rotation keys, zoom, and the gamepad cursor.
	/// </summary>
	public class InputContextControlCamera : InputContext
	{
		protected override void SetupInterpreters()
		{
			Add<InputInterpreterUpdate>();
			Add<InputInterpreterCameraDragAndDrop>();
			Add<InputInterpreterGamepadCamera>();
			Add<InputInterpreterScreenBorder>();
			Add<InputInterpreterUICamera>();
		}
	}
}
