using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox
{
	/// <summary>
	/// One of the C'tan's turns. The C'tan plays more than once in a round, each turn for one part
	/// of its behaviour; its behaviour tree reads the type of the current turn to choose what to
	/// do.
	/// </summary>
	[Serializable]
	public class TurnEntityControllableCtan : TurnEntityControllable
	{
		public enum TYPE
		{
			MOVE,
			ATTACK
		}

		[SerializeField]
		public TYPE type;

		public override string ToString()
		{
			return base.ToString() + " " + type;
		}
	}
}
