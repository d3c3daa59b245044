/*
 * Represents a player on the dungeon grid. Grid and position members forward to the sibling Node
 * component cached in Prepare, while attributes, buffs, statistics and save data forward to
 * NodePlayerData, whose containers exist only after Initialize calls Init; so Prepare and
 * Initialize must run before these members are used. Statistics update each frame only for
 * Mechanicus-faction players. RefreshSearch and Despawn add and remove this object in the
 * INodeBuffables collection, and OnDestroy despawns.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using ZenveVik;
using ZenveVik.Engine3D;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using Mechanicus.Dungeon.Config;
using static Mechanicus.Dungeon.Config.Search;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mechanicus.Dungeon.Entities
{
	public sealed class NodePlayer : SerializedMonoBehaviour, IPreparable, IInitializable, INodeBuffable, ISaveable, INodeAttributable, INodePlayer, INode, IAttributable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public NodePlayerData data = new NodePlayerData();

		[HideInInspector]
		public Node Node { get; private set; }

		private void Update()
		{
			if (data != null && data.statistics != null && data.player.Faction.type == Faction.TYPE.MECHANICUS)
			{
				data.statistics.Update();
			}
		}

		private void OnDestroy()
		{
			((INode)this).Despawn();
			if (data.player.Faction.type == Faction.TYPE.MECHANICUS)
			{
				data.statistics.EndListen();
			}
		}

		Node INode.Get()
		{
			return Node;
		}

		object INode.Data
		{
			get
			{
				return data;
			}
			set
			{
				// Stops the outgoing statistics listening before replacing data; a value that is
				// not NodePlayerData leaves data null.
				if (data != null && data.statistics != null)
				{
					data.statistics.EndListen();
				}
				data = (value as NodePlayerData);
			}
		}

		Transform INode.GetPivot()
		{
			return Node.pivot;
		}

		GridNode INode.GridNode
		{
			get
			{
				return Node.data.GetGridNode();
			}
			set
			{
				Node.data.SetGridNode(value);
			}
		}

		IEnumerable<GridNode> INode.GetGridNodes()
		{
			return Node.data.GetGridNodes();
		}

		IEnumerable<GridNode> INode.GetGridNodes(GridNode gridNode)
		{
			return Node.data.GetGridNodes(gridNode);
		}

		Vector3 INode.Position
		{
			get
			{
				return Node.data.GetPosition();
			}
			set
			{
				Node.data.SetPosition(value);
			}
		}

		int INode.GetSize()
		{
			return Node.size;
		}

		NodeRenderer3D INode.GetNodeRenderer()
		{
			return Node.nodeRenderer;
		}

		void INode.RefreshSearch()
		{
			INodeBuffables.Add(this);
		}

		void INode.Despawn()
		{
			INodeBuffables.Remove(this);
		}

		/// <summary>
		/// The name is ignored; every point resolves to this object's transform.
		/// </summary>
		Transform INode.GetPoint(string name)
		{
			return base.transform;
		}

		Vector3 INode.GetCenterPosition()
		{
			return Node.Position + Node.GetCenterOffset();
		}

		void IPreparable.Prepare()
		{
			Node = GetComponent<Node>();
		}

		void IInitializable.Initialize()
		{
			data.Init(this);
		}

		NodePlayer INodePlayer.GetNodePlayer()
		{
			return this;
		}

		public Player GetPlayer()
		{
			return data.player;
		}

		AttributeModifierContainer IAttributable.GetAttributes()
		{
			return data.attributes;
		}

		BuffContainer INodeBuffable.GetBuffs()
		{
			return data.buffs;
		}

		IEnumerable<ISavedInjectable> ISaveable.GetData()
		{
			// The order here fixes the indices Inject receives: 0 is the player data, 1 is the
			// node data.
			yield return data;
			yield return Node.data;
		}

		void ISaveable.Inject(int index, ISavedInjectable data)
		{
			// The incoming object's Inject receives the current and the incoming data, letting it
			// carry over runtime state before it replaces the field.
			if (index == 0)
			{
				data.Inject(this.data, data);
				this.data = (data as NodePlayerData);
			}
			if (index == 1)
			{
				data.Inject(this.Node.data, data);
				this.Node.data = (data as NodeData);
			}
		}

		/// <summary>
		/// False until Prepare has cached the Node component.
		/// </summary>
		bool ISaveable.IsSaveable()
		{
			return Node != null;
		}
	}
}
