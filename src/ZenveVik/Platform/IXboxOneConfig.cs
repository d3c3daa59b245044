/*
 * Declares no ids of its own; only extends IPlatformConfig for Initialize.
 */
namespace ZenveVik.Platform
{
	public interface IXboxOneConfig : IPlatformConfig
	{
	}
}
