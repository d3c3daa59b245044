namespace Mechanicus.Saves
{
	/// <summary>
	/// A data object saved by an ISaveable. On load it is called on the loaded object, with the
	/// live object as oldObj, to carry over what the save does not hold before it replaces it.
	/// </summary>
	public interface ISavedInjectable
	{
		void Inject(ISavedInjectable oldObj, ISavedInjectable newObj);
	}
}
