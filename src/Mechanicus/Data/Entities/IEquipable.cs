using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Owner of plugged equipment; its skills include the ones the equipment gives.
	/// </summary>
	public interface IEquipable
	{
		IEnumerable<IEquipment> GetEquipedEquipments();

		IEnumerable<ISkill> GetEquipedSkills();
	}
}
