/*
 * Holds the list of canticle assets and finds one by type and level with a linear scan.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using UnityEngine;


namespace Mechanicus.Data.Canticles
{
	public class CanticleConfig : SerializedScriptableObject
	{
		[AssetList(Path = "/Data/Configs/Canticles", AutoPopulate = true)]
		[SerializeField]
		private List<Canticle> canticles = new List<Canticle>();

		/// <summary>
		/// Returns the first match in list order, so a later duplicate of the same type and level
		/// is never returned, and returns null when nothing matches.
		/// </summary>
		[CanBeNull]
		public Canticle GetCanticle(CANTICLE canticle, CANTICLE_LEVEL level)
		{
			foreach (var c in canticles)
			{
				if (c.type == canticle && c.level == level)
				{
					return c;
				}
			}

			return null;
		}
		
		/// <summary>
		/// Returns the stored list itself, so changes the caller makes alter this config.
		/// </summary>
		public List<Canticle> GetAllCanticles()
		{
			return canticles;
		}
	}
}
