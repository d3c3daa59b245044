/*
 * Declares IFOVOwner, an interface with no members to implement.
 */
namespace ZenveVik.FOV
{
	public interface IFOVOwner
	{
	}
}
