/*
 * Holds a separate set of new-game starting lists: blueprints, techpriests, ship skills and troop
 * blueprints, matching the four lists MechanicusLibrary exposes for a new game.
 */
using Mechanicus.Config;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Libraries
{
	[ScriptExecutionAttribute(-9999)]
	public class MechanicusLibraryTest : AssetLibrary
	{
		#region PUBLIC
		// culture
		[AssetsOnly] public List<Blueprint> newGameBlueprintsTEST;
		[AssetsOnly] public List<TechpriestDataBase> newGameTechpriestsTEST;
		[AssetsOnly] public List<ShipSkill> newGameShipSkillTEST;
		[AssetsOnly] public List<TroopBlueprint> newGameTroopBlueprintTEST;
		#endregion
	}
}
