using System;
using System.Collections.Generic;
using Mechanicus.Data.Missions;
using UnityEngine;

namespace Mechanicus
{
	/// <summary>
	/// One layout of a battle room: when it can be met, the objectives of its battle and the
	/// change it makes to the Necron deployment capacity.
	/// </summary>
	[Serializable]
	public class RoomTemplateData
	{
		public enum TEMPLATE
		{
			TEMPLATE_1,
			TEMPLATE_2,
			TEMPLATE_3,
			TEMPLATE_4
		}

		public TEMPLATE template;

		/// <summary>
		/// Overall awakening, 0 to 100, from which the layout can be met.
		/// </summary>
		[Range(0, 100)]
		public int minAwakening;

		/// <summary>
		/// Overall awakening up to which the layout can be met.
		/// </summary>
		[Range(0, 100)]
		public int maxAwakening = 100;

		public List<ObjectiveBattle> objectives = new List<ObjectiveBattle>();

		/// <summary>
		/// When set, armyCapacityConstraintValue is added to the Necron deployment points of the
		/// battle; it can be negative.
		/// </summary>
		public bool armyCapacityConstraint;
		public int armyCapacityConstraintValue;

		public bool IsAvailable(int overallAwakening)
		{
			return overallAwakening >= this.minAwakening && overallAwakening <= this.maxAwakening;
		}

		/// <summary>
		/// The objective with the guid, or null.
		/// </summary>
		public ObjectiveBattle GetObjective(Guid guid)
		{
			if (this.objectives == null || guid == Guid.Empty)
			{
				return null;
			}
			return this.objectives.Find(objective => objective != null && objective.GetGuid() == guid);
		}
	}
}
