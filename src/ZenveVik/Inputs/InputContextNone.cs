namespace ZenveVik.Inputs
{
	/// <summary>
	/// A context without interpreters: setting it in a slot of InputManager stops the inputs that
	/// slot passed on. Empty slots hold it.
	/// </summary>
	public class InputContextNone : InputContext
	{
	}
}
