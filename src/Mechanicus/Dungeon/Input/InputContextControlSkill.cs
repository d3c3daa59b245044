using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// A skill of the player's unit is being prepared: targets hovered and picked on the board
	/// with the mouse or the gamepad cursor, besides the skill bar, turn buttons and menu of unit
	/// control.
	/// </summary>
	public class InputContextControlSkill : InputContext
	{
		protected override void SetupInterpreters()
		{
			Add<InputInterpreterMouse>();
			Add<InputInterpreterGamepad>();
			Add<InputInterpreterGamepadCamera>();
			Add<InputInterpreterUI>();
			Add<InputInterpreterUINodeControllableAction>();
			Add<InputInterpreterINodeControllable>();
			Add<InputInterpreterINodeDestroyable>();
			Add<InputInterpreterINodeTacticalPointCollectable>();
			Add<InputInterpreterINodeServoskullFollowable>();
		}
	}
}
