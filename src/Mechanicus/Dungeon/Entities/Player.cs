/*
 * Asset describing a player: its faction, readable only through the property, whether it is
 * controllable, and its behaviour assets.
 */
using BehaviorDesigner.Runtime;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	[CreateAssetMenu(menuName = "Player")]
	public class Player : SerializedScriptableObject
	{
		public Faction Faction
		{
			get
			{
				return this.faction;
			}
		}

		[SerializeField]
		private Faction faction;

		public bool isControllable;

		[SerializeField]
		public ExternalBehavior externalBehaviour;

		[HideInInspector]
		public BehaviorTree behaviorTree;
	}
}
