/*
 * Lists the party as buttons. Show rebuilds the list from scratch: techpriests first, then other
 * units grouped by entity type, with the button disabled for any unit the dead check matches.
 * entityMap ties each playable to its button so RefreshLifes can update them, and selecting a unit
 * hides the dropdowns.
 */
using System.Collections.Generic;
using I2.Loc;
using Mechanicus.ArkMechanicus;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIExploDeploy : MonoBehaviour, IUIElement {
	/// <summary>
	/// Rebuilt on each Show, so RefreshLifes only touches buttons from the latest list.
	/// </summary>
	private Dictionary<INodePlayable, UIBattleDeployNodeButton> entityMap = new Dictionary<INodePlayable, UIBattleDeployNodeButton>();
	public UIPrefabContainer            nodeContainer;
	public UIBattleDeployNodeButton     nodeButtonPrefab;
	public UIBattleDeployDropdownButton nodeDropdownPrefab;
	private List<UIBattleDeployDropdownButton> dropdowns = new List<UIBattleDeployDropdownButton>();

	public void Show(IEnumerable<INodePlayable> playables) {
		// A null list leaves the previous buttons and visibility as they were.
		if ( playables == null ) {
			return;
		}


		nodeContainer.Clear();
		dropdowns.Clear();
		entityMap.Clear();

		List<INodePlayable> techpriests = new List<INodePlayable>();
		// Groups the other units by entity type, keeping input order within a group; group order
		// follows the dictionary's key enumeration.
		Dictionary<EntityDataBase.TYPE, List<INodePlayable>> nodes = new Dictionary<EntityDataBase.TYPE, List<INodePlayable>>();
		foreach ( INodePlayable nodePlayable in playables ) {
			if ( nodePlayable is NodeTechpriest ) {
				techpriests.Add(nodePlayable);
			} else if ( nodes.ContainsKey(nodePlayable.GetEntity().GetEntityType()) ) {
				nodes[nodePlayable.GetEntity().GetEntityType()].Add(nodePlayable);
			} else {
				nodes[nodePlayable.GetEntity().GetEntityType()] = new List<INodePlayable>();
				nodes[nodePlayable.GetEntity().GetEntityType()].Add(nodePlayable);
			}
		}

		// Show techpriests
		foreach ( INodePlayable techpriest in techpriests ) {
			UIBattleDeployNodeButton nodeButton = Instantiate(nodeButtonPrefab);
			nodeButton.Populate(techpriest);
			nodeButton.OnSelected += OnUnitSelected;
			nodeContainer.Push(nodeButton.transform);
			// Indexer assignment: a playable listed twice gets two buttons, but only the last
			// stays in the map.
			entityMap[techpriest] = nodeButton;

			// Dead units still get a button, just disabled.
			if ( Mechanicus.Dungeon.Helpers.SearchAllConstraints.Dead(techpriest) ) {
				nodeButton.Disable();
			}
		}

		// Show units grouped by type
		foreach ( EntityDataBase.TYPE type in nodes.Keys ) {
			foreach ( INodePlayable unit in nodes[type] ) {
				UIBattleDeployNodeButton nodeButton = Instantiate(nodeButtonPrefab);
				nodeButton.Populate(unit);
				nodeButton.OnSelected += OnUnitSelected;
				nodeContainer.Push(nodeButton.transform);
				entityMap[unit] = nodeButton;

				if ( Mechanicus.Dungeon.Helpers.SearchAllConstraints.Dead(unit) ) {
					nodeButton.Disable();
				}
			}
		}

		gameObject.SetActive(true);

	}

	public void RefreshLifes() {
		foreach ( var kvp in entityMap ) {
			kvp.Value.RefreshLife();
		}
	}

	private void OnUnitSelected(INodePlayable playable) {
		dropdowns.ForEach(d => d.Hide());
	}
	
	public void Initialize() {
		// Only empties the container; the map and dropdown list are reset by Show.
		nodeContainer.Clear();
	}

	

	public void Hide() {
		gameObject.SetActive(false);
	}
}
