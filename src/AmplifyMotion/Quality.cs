/*
 * Quality presets; members take values 0 to 3 in order.
 */
namespace AmplifyMotion
{
	public enum Quality
	{
		Mobile,
		Standard,
		Standard_SM3,
		SoftEdge_SM3,
	}
}
