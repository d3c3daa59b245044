using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Amount by which a skill raises the machine spirit.
	/// </summary>
	[Serializable]
	public class AttributeMachineSpiritIncrease : Attribute
	{
	}
}
