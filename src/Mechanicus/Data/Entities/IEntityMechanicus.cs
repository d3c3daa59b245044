namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Marks the entities of the player's side: techpriests and the troops deployed from the ark.
	/// </summary>
	public interface IEntityMechanicus : IEntityControllable
	{
	}
}
