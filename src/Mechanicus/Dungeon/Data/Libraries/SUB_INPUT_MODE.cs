namespace Mechanicus.Dungeon.Data.Libraries
{
	/// <summary>
	/// What a gamepad selection lands on, given to ControllerManager.SetSelectedObject as the frames
	/// to wait before selecting: an object of the world is selected at once; a button of an
	/// interface panel waits one frame, so a panel built in the same frame is laid out and its
	/// navigation set before the selection moves to it.
	/// </summary>
	public static class SUB_INPUT_MODE
	{
		public const int UI = 1;
	}
}
