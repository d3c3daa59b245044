using System;
using System.Collections.Generic;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of a platform waiting under the floor: where it comes up and whether it did.
	/// </summary>
	[Serializable]
	public class EmergePlatformData : ISavedInjectable
	{
		[SerializeField]
		private Vector3 position;

		public bool isEmerged;

		public bool autoExecuteWhenEnterRoom;

		public List<int> autoExecuteAtFullTurns = new List<int>();

		/// <summary>
		/// Where the platform stands once it has come up.
		/// </summary>
		public Vector3 Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}

		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
		}

		public bool IsExecutedAtFullTurn(int fullTurn)
		{
			return autoExecuteAtFullTurns != null && autoExecuteAtFullTurns.Contains(fullTurn);
		}
	}
}
