namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Anything that carries attributes: units, their saved data, skills and equipment.
	/// </summary>
	public interface IAttributable
	{
		AttributeModifierContainer GetAttributes();
	}
}
