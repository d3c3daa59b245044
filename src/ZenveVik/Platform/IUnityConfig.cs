/*
 * An empty IPlatformConfig; InitializePlatform receives it as the base type.
 */
namespace ZenveVik.Platform
{
	public interface IUnityConfig : IPlatformConfig
	{
	}
}
