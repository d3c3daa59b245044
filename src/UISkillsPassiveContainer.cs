/*
 * Fills a prefab container with one item for each equipped passive skill of an equipable, leaving
 * out skills that are also flagged not displayed. Each Populate clears the previous items first.
 * Initialize only deactivates the object, and Hide does nothing.
 */
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.UI;
using Mechanicus.Data.Entities;
using System.Linq;
using UnityEngine;
using Sirenix.Utilities;

public class UISkillsPassiveContainer : UIPrefabContainer, IUIElement
{
    public UISkillsPassiveItem prefabItem;

    public void Populate(IEquipable nodeEquipable)
    {
        base.Clear();
        nodeEquipable
            .GetEquipedSkills()
            .Where(s => s.GetBehaviourType().Is(SkillBehaviourType.TYPE.PASSIVE))
            .Where(s => !s.GetBehaviourType().Is(SkillBehaviourType.TYPE.NOT_DISPLAYED))
            .ForEach(
            s =>
            {
                var panel = Instantiate(this.prefabItem);
                panel.Populate(s);
                base.Push(panel.transform);
            });
    }

    public void Initialize()
    {
        base.gameObject.SetActive(false);
    }

    public void Hide()
    {
    }
}
