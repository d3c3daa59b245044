/*
 * Pointer component that hides itself by scaling to zero when the camera container is far away and
 * restores its original scale when near; the scale captured in Awake is the one restored.
 */
using ZenveVik.Interfaces.Triggers;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	public sealed class NodeDungeonPointer : SerializedMonoBehaviour, IPreparable, IInitializable
	{
		void IPreparable.Prepare()
		{
		}

		void IInitializable.Initialize()
		{
			this.data.Init(this);
		}

		private void Awake()
		{
			this.baseScale = base.transform.localScale;
		}

		private void Update()
		{
			this.distance = Vector3.Distance(DungeonManager.engine3D.containerCamera.transform.position + DungeonConfig.tableOffset, base.transform.position);
			// With the 8.5 threshold, a distance of 8.4 shows the pointer and 8.5 hides it; the
			// displayed flag keeps the scale from being rewritten every frame.
			if (!this.displayed && this.distance < 8.5f)
			{
				this.displayed = true;
				base.transform.localScale = this.baseScale;
				return;
			}
			if (this.displayed && this.distance >= 8.5f)
			{
				this.displayed = false;
				base.transform.localScale = Vector3.zero;
			}
		}

		public static bool isMoving;

		[ReadOnly]
		public INodeControllable nodeControllable;

		public bool displayed;

		public float distance;

		private Vector3 baseScale;

		[OdinSerialize]
		[DisableInPlayMode]
		[DisableInEditorMode]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		public NodeDungeonPointerData data = new NodeDungeonPointerData();
	}
}
