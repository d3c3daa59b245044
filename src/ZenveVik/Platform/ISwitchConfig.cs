/*
 * Marks a config for Platform.Initialize; declares nothing beyond IPlatformConfig.
 */
namespace ZenveVik.Platform
{
	public interface ISwitchConfig : IPlatformConfig
	{
	}
}
