/*
 * Gives a plain serialisable object a Guid identity that is created lazily and compared by value.
 * GetGuid and both serialization callbacks replace an empty guid with a new one, so an instance
 * passing through them carries one. Clone keeps the guid, so a copy is equal to its source under
 * Equals and ==.
 */
using System;
using UnityEngine;

namespace Mechanicus.Saves
{
	[Serializable]
	public class UniqueObject : IObjectUnique, ICloneable
	{
		[SerializeField]
		private Guid guid;
		
		public Guid GetGuid()
		{
			if (guid == Guid.Empty)
			{
				guid = Guid.NewGuid();
			}

			return guid;
		}
		
		//Save Data
		[System.Runtime.Serialization.OnSerializing]
		internal void OnSerializing(System.Runtime.Serialization.StreamingContext context)
		{
			if (guid == Guid.Empty) guid = Guid.NewGuid();
		}

		[System.Runtime.Serialization.OnDeserialized()]
		internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			if (guid == Guid.Empty) guid = Guid.NewGuid();
		}

		public void SetGuid(Guid guid)
		{
			this.guid = guid;
		}
		
		public virtual object Clone()
		{
			// Uses the runtime type's parameterless constructor; only the guid is copied across
			// here.
			var copy = (UniqueObject)Activator.CreateInstance(this.GetType());
			copy.guid = this.guid;
			return copy;
		}
		
		#region comparison
		
		/// <summary>
		/// The hash follows the guid, and GetGuid may assign one on its first call, so fetch or set
		/// the guid before using an instance as a dictionary or set key.
		/// </summary>
		public override int GetHashCode() => this.guid.GetHashCode();

		public override bool Equals(object obj)
		{
			if (obj == null) return false;

			// Compares the raw field, so two instances whose guid was never assigned are equal as
			// Guid.Empty.
			return this.guid == ((UniqueObject)obj).guid;
		}

		public static bool operator ==(UniqueObject x, UniqueObject y)
		{
			// ReSharper disable once MergeConditionalExpression
			// ReSharper disable once PossibleNullReferenceException
			// ReSharper disable once SuspiciousTypeConversion.Global
			// ReSharper disable once ArrangeRedundantParentheses
			if (ReferenceEquals(x, y)) return true;
			// The reference check above already covers two nulls and the same instance; here a
			// single null gives false, and two objects compare by guid.
			if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) return false;

			return (x.guid == y.guid);
		}

		public static bool operator !=(UniqueObject x, UniqueObject y) => !(x == y);

		#endregion
	}
}
