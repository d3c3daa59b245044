using System.Collections;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Gives a node the life it starts with on the map: the maxima its attributes give, everything
    /// full, then only the armour of its kind (a unit with a physical armour starts without its
    /// energetic one, and the other way round), and a random loss of health of up to its
    /// "random HP damage", so units of one kind do not all start alike. The loss never kills.
    /// </summary>
    public class TaskINodeDestroyableInit : TaskItem<INodeDestroyable>
    {
        public TaskINodeDestroyableInit(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            EntityLife life = item.GetLife();
            if (life == null)
            {
                yield break;
            }

            IAttributable attributable = item as IAttributable;
            if (attributable != null)
            {
                life.SetMaxFrom(attributable);
            }

            life.Refill(EntityLife.TYPE.HEALTH);
            life.Refill(EntityLife.TYPE.ARMOR_PHYSICAL);
            life.Refill(EntityLife.TYPE.ARMOR_ENERGETIC);

            int armor = Mathf.Max(0, item.GetArmorWhenInit());
            switch (item.GetArmorTypeWhenInit())
            {
                case EntityControllableDataBase.ARMOR_TYPE.PHYSICAL:
                    life.Set(EntityLife.TYPE.ARMOR_PHYSICAL, armor);
                    life.Set(EntityLife.TYPE.ARMOR_ENERGETIC, 0);
                    break;
                case EntityControllableDataBase.ARMOR_TYPE.ENERGETIC:
                    life.Set(EntityLife.TYPE.ARMOR_ENERGETIC, armor);
                    life.Set(EntityLife.TYPE.ARMOR_PHYSICAL, 0);
                    break;
            }

            int randomHpDamage = item.GetRandomHpDamageWhenInit();
            if (randomHpDamage > 0)
            {
                // The integer range leaves out its upper bound, hence the + 1: 2 takes 0, 1 or 2.
                int damage = Random.Range(0, randomHpDamage + 1);
                int health = life.Get(EntityLife.TYPE.HEALTH);
                life.Set(EntityLife.TYPE.HEALTH, Mathf.Max(1, health - damage));
            }

            yield return Execute(new TaskINodeDestroyableUpdateLife(item));
        }
    }
}
