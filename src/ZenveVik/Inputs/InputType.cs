namespace ZenveVik.Inputs
{
	/// <summary>
	/// The slots of InputManager, each holding one current input context. Every slot receives the
	/// inputs of every provider: the keyboard slot is the one the game sets by default, the
	/// joystick slot holds a second context beside it. They are numbers, to be passed wherever a
	/// context index is asked for.
	/// </summary>
	public static class InputType
	{
		public const int Keyboard = 0;
		public const int Joystick = 1;

		/// <summary>
		/// Number of slots the manager starts with.
		/// </summary>
		public const int Count = 2;
	}
}
