/*
 * Adds nothing to IPlatformConfig; Platform.Initialize passes it to InitializePlatform.
 */
namespace ZenveVik.Platform
{
	public interface IGogLinuxConfig : IPlatformConfig
	{
	}
}
