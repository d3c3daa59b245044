using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Deployment before a battle: units picked in the roster or on the board, placed on the grid
	/// nodes of the spawn areas, and the battle started.
	/// </summary>
	public class InputContextDeployMechanicusEntities : InputContext
	{
		protected override void SetupInterpreters()
		{
			Add<InputInterpreterUpdate>();
			Add<InputInterpreterMouse>();
			Add<InputInterpreterGamepad>();
			Add<InputInterpreterGamepadCamera>();
			Add<InputInterpreterUI>();
			Add<InputInterpreterUISpawnMechanicus>();
			Add<InputInterpreterUINodeControllableAction>();
			Add<InputInterpreterINodePlayable>();
			Add<InputInterpreterINodeDestroyable>();
			Add<InputInterpreterGridNode>();
		}
	}
}
