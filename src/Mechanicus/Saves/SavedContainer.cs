/*
 * Wraps runtime objects into serialisable save records. SavedEntity keeps an entity's runtime type
 * and its RefData, and recreates an entity of that type on deserialization. SavedNode pairs an
 * optional Guid and SavedEntity with a copy of the injectable data a saveable reports, and finds
 * entries by type. SavedNodeDungeonEvent captures a dungeon event, its world position and its
 * payload object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Saves
{
	public class SavedEntity
	{
		private Mechanicus.Data.Entities.IEntity entity;

		[SerializeField]
		private Type type;
		[SerializeField]
		private Mechanicus.Data.Entities.EntityDataBase dataBase;


		/// <summary>
		/// Only the type and RefData are marked for serialization; the entity itself is rebuilt
		/// from them on load.
		/// </summary>
		public SavedEntity(Mechanicus.Data.Entities.IEntity entity)
		{
			this.entity = entity;
			type = entity.GetType();
			dataBase = entity.RefData;
		}

		[System.Runtime.Serialization.OnSerializing]
		internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext context)
		{

		}

		[System.Runtime.Serialization.OnDeserialized()]
		internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
		{
			// The saved type needs a public parameterless constructor; if it does not implement
			// IEntity, the as-cast yields null and the next line throws NullReferenceException.
			entity = Activator.CreateInstance(type) as Mechanicus.Data.Entities.IEntity;
			entity.RefData = dataBase;
		}

		/// <summary>
		/// This is a direct cast, so asking for a type the entity is not throws
		/// InvalidCastException.
		/// </summary>
		public T GetEntity<T>() where T : Mechanicus.Data.Entities.IEntity
		{
			return (T)entity;
		}
	}
	
	public class SavedNode
	{
		public Guid guid;
		public SavedEntity savedEntity;

		/// <summary>
		/// Each factory fills a new list copied from GetData, so later changes to the source do not
		/// alter it.
		/// </summary>
		public List<ISavedInjectable> data;

		public static SavedNode Get(Guid guid, ISaveable saveable)
		{
			SavedNode node = new SavedNode();
			node.guid = guid;
			node.data = new List<ISavedInjectable>(saveable.GetData());

			return node;
		}

		public static SavedNode Get(Guid guid, Mechanicus.Data.Entities.IEntity entity, ISaveable saveable)
		{
			SavedNode node = new SavedNode();
			node.guid = guid;
			node.savedEntity = new SavedEntity(entity);
			node.data = new List<ISavedInjectable>(saveable.GetData());

			return node;
		}

		/// <summary>
		/// This overload leaves guid at Guid.Empty and savedEntity null.
		/// </summary>
		public static SavedNode Get(ISaveable saveable)
		{
			SavedNode node = new SavedNode();
			node.data = new List<ISavedInjectable>(saveable.GetData());

			return node;
		}

		/// <summary>
		/// Returns the first entry assignable to T, or null when none matches.
		/// </summary>
		public T GetData<T>() where T : class, ISavedInjectable
		{
			foreach (ISavedInjectable injectable in data)
			{
				if (injectable is T t)
					return t;
			}

			return null;
		}
	}
	
	public class SavedNodeDungeonEvent
	{
		public Mechanicus.Data.DungeonEvents.DungeonEvent dungeonEvent;
		public Vector3 worldPosition;
		public object eventData;

		public static SavedNodeDungeonEvent Get(Mechanicus.Dungeon.Entities.INodeDungeonEvent node)
		{
			SavedNodeDungeonEvent savedNode = new SavedNodeDungeonEvent();
			savedNode.dungeonEvent = node.GetDungeonEvent();
			// The position is read from the node's GameObject transform at the moment the record
			// is built.
			savedNode.worldPosition = node.GetGameObject().transform.position;
			savedNode.eventData = node.Data;

			return savedNode;
		}

		/// <summary>
		/// The as-cast returns null when the payload is missing or of another type.
		/// </summary>
		public T GetData<T>() where T : class
		{
			return this.eventData as T;
		}
	}
}
