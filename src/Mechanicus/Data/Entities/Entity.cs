using System;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Base class of the entities. refData is the shared data asset; baseData is this entity's own
	/// copy of it, which may be changed at run time without touching the asset. Binding to a node
	/// makes that copy when none was given before, then runs SetupEntity and SetupData.
	/// </summary>
	[Serializable]
	public abstract class Entity<T, U> : IEntity where T : EntityDataBase where U : Component
	{
		#region Fields
		[SerializeField, AssetsOnly]
		protected T refData;

		/// <summary>
		/// Working copy of refData; rebuilt from refData when the entity is bound without one.
		/// </summary>
		[NonSerialized, ShowInInspector, ReadOnly]
		public T baseData;

		/// <summary>
		/// Guid of the saved ark data this entity was created from; empty for entities that come
		/// from the scene.
		/// </summary>
		[HideInInspector]
		public Guid entityDataGuid;

		[NonSerialized]
		private U node;
		#endregion

		#region Properties
		public U Node
		{
			get
			{
				return node;
			}
			protected set
			{
				node = value;
			}
		}
		#endregion

		#region Setup
		/// <summary>
		/// Binds the entity to its node. The order matters: the working data exists before
		/// SetupEntity, and SetupData, which hands the entity to the node's data, comes last.
		/// </summary>
		public virtual void Setup(U node)
		{
			this.node = node;
			if (baseData == null && refData != null)
			{
				baseData = Object.Instantiate(refData);
			}
			if (baseData != null)
			{
				baseData.EnsureCreated();
			}
			SetupEntity();
			if (node != null)
			{
				SetupData();
			}
		}

		void IEntity.Setup(GameObject gameObject)
		{
			if (gameObject == null)
			{
				return;
			}
			// Inactive children count, since spawned units are often hidden until deployed.
			U component = gameObject.GetComponentInChildren<U>(true);
			Setup(component);
		}

		/// <summary>
		/// Returns null without a prefab on the data asset.
		/// </summary>
		public virtual GameObject Spawn(Vector3 position)
		{
			T data = baseData != null ? baseData : refData;
			if (data == null || data.prefabEntity == null)
			{
				return null;
			}
			GameObject gameObject = Object.Instantiate(data.prefabEntity, position, Quaternion.identity);
			((IEntity)this).Setup(gameObject);
			return gameObject;
		}

		/// <summary>
		/// Forgets the node and the working data, so a copy of an entity can be spawned as a new
		/// unit.
		/// </summary>
		public virtual void Reset()
		{
			node = null;
			baseData = null;
		}

		protected abstract void SetupEntity();

		protected abstract void SetupData();
		#endregion

		#region Methods
		public abstract void RefreshData();

		public abstract string GetName();

		public EntityDataBase GetBaseData()
		{
			if (baseData != null)
			{
				return baseData;
			}
			return refData;
		}

		public virtual EntityDataBase.TYPE GetEntityType()
		{
			return GetBaseData().GetEntityType();
		}

		public virtual bool IsTroop()
		{
			EntityDataBase data = GetBaseData();
			return data != null && data.IsTroop();
		}

		public INode GetNode()
		{
			return node as INode;
		}
		#endregion

		#region IEntity Implementation
		/// <summary>
		/// A data asset of another type than T is refused and leaves refData null.
		/// </summary>
		EntityDataBase IEntity.RefData
		{
			get
			{
				return refData;
			}
			set
			{
				refData = value as T;
			}
		}
		#endregion
	}
}
