using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// A button for one skill of a piece of equipment. Disable keeps it inert until Enable, which
    /// recomputes its state from the skill; Trigger acts as a click, for the skill shortcuts.
    /// </summary>
    public interface IBtnEquipment
    {
        GameObject GetGameObject();

        void Initialize(IEquipment equipment, ISkill skill);

        bool HasSkill();

        void Empty();

        ISkill GetSkill();

        void Enable();

        void Disable();

        void Focus();

        void Blur();

        void Trigger();

        void Refresh();
    }
}
