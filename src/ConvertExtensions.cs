/// <summary>
/// Booleans stored as ints (settings): 0 is false, any other value true.
/// </summary>
public static class ConvertExtensions
{
	public static bool ToBool(this int value)
	{
		return value != 0;
	}

	public static int ToInt(this bool value)
	{
		return value ? 1 : 0;
	}
}
