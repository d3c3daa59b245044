namespace ZenveVik.Platform
{
	/// <summary>
	/// Asks nothing: each store's config interface adds the ids that store needs.
	/// </summary>
	public interface IPlatformConfig
	{
	}
}
