/*
 * Generic component interpreter for tactical-point-collectable nodes, with no extra bindings.
 */
namespace Mechanicus.Dungeon.Input
{
	public class InputInterpreterINodeTacticalPointCollectable : InputInterpreterComponent<Entities.INodeTacticalPointCollectable>
	{
	}
}
