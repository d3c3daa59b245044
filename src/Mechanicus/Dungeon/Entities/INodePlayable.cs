using UnityEngine;
using Mechanicus.Data.Entities;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A unit a side can field: it has an entity, a portrait for the unit buttons, a selection
	/// sound and a deployment cost, and it is saved with the team.
	/// </summary>
	public interface INodePlayable : INodePlayer, ISaveable
	{
		string GetName();

		IEntity GetEntity();

		Sprite GetAvatarNormal();

		Sprite GetAvatarDisable();

		Material GetAvatarMaterial();

		/// <summary>
		/// Sound event played when the unit is picked; empty or null plays nothing.
		/// </summary>
		string GetSfxSelection();

		int GetDeploymentCognitionCost();
	}
}
