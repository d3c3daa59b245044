/*
 * A config with no members beyond IPlatformConfig, given to Platform.Initialize.
 */
namespace ZenveVik.Platform
{
	public interface IPs4Config : IPlatformConfig
	{
	}
}
