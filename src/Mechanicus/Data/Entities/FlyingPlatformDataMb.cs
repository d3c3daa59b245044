/*
 * Platform data for a flying platform that, on setup, gathers its node and the setupables under it
 * into one hierarchy and then initializes the node's data with itself.
 */
using ZenveVik.Interfaces.Triggers;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;
using Mechanicus.Utils;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils;
using DG.Tweening;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.Entities
{
	public class FlyingPlatformDataMb : PlatformDataMb, ISetupable
	{
		[Required(InfoMessageType.Error)]
		[PropertyOrder(-1)]
		[SerializeField, SceneObjectsOnly, OnValueChanged("OnNodeChanged"), BoxGroup("Node"), HideLabel]
		private FlyingPlatform node;
		[Required(InfoMessageType.Error)]public Transform pathContainer;
		public bool activateEveryFullTurn;

		void ISetupable.Setup()
		{
			// Without an assigned node, nothing is moved or set up.
			if (null == node)
			{
				return;
			}
			// The node is parented here first, then the found setupables go under
			// node.nodeContainer, and the node's data is set up last.
			node.transform.SetParent(transform);
			ISetupable[] setupables = GetComponentsInChildren<ISetupable>();
			foreach (var setupable in setupables)
			{
				setupable.gameObject.transform.SetParent(node.nodeContainer);
			}
			node.data.Setup(this);
		}

		/// <summary>
		/// Inspector callback for a change of node that moves this object to the node's position.
		/// </summary>
		private void OnNodeChanged()
		{
			if (null == node) return;
			transform.position = node.transform.position;
		}

		GameObject ISetupable.gameObject => gameObject;
	}
}
