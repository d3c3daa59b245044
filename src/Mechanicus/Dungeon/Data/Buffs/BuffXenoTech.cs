/*
 * Singleton buff holding a radius, zero by default, which Clone copies.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffXenoTech : Buff, IBuffSingleton
{
	public float radius;

	public override object Clone()
	{
		BuffXenoTech buffXenoTech = (BuffXenoTech)base.Clone();
		buffXenoTech.radius = radius;
		return buffXenoTech;
	}
}
