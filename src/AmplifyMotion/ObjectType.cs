/*
 * Kinds of moving object; None is 0, Particle is 4.
 */
namespace AmplifyMotion
{
	public enum ObjectType
	{
		None,
		Solid,
		Skinned,
		Cloth,
		Particle
	};
}
