using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Updates the health bar of a node from its life (health and both armours), after its
    /// maximum or its state changed, and completes at once. The bar stays shown or hidden as it
    /// was.
    /// </summary>
    public class StepHUDINodeDestroyableHealthRefresh : StepItem<INodeDestroyable>
    {
        public StepHUDINodeDestroyableHealthRefresh(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override void Start()
        {
            HUDEntityLife hudEntityLife = GetHud(item);
            if (hudEntityLife == null)
            {
                return;
            }

            Refresh(hudEntityLife, item, true);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        /// <summary>
        /// The health bar among the HUD elements of the node, or null.
        /// </summary>
        public static HUDEntityLife GetHud(INodeDestroyable nodeDestroyable)
        {
            if (nodeDestroyable == null || nodeDestroyable.Get() == null)
            {
                return null;
            }

            return nodeDestroyable.Get().Hud.GetHud<HUDEntityLife>();
        }

        /// <summary>
        /// Copies the current and maximum values of the node's life into the bar; a node without
        /// life leaves the bar unchanged.
        /// </summary>
        public static void Refresh(HUDEntityLife hudEntityLife, INodeDestroyable nodeDestroyable, bool animate)
        {
            EntityLife entityLife = nodeDestroyable.GetLife();
            if (entityLife == null)
            {
                return;
            }

            hudEntityLife.SetHealth(entityLife.Get(EntityLife.TYPE.HEALTH), entityLife.GetMax(EntityLife.TYPE.HEALTH), animate);
            hudEntityLife.SetArmorPhysical(entityLife.Get(EntityLife.TYPE.ARMOR_PHYSICAL));
            hudEntityLife.SetArmorEnergetic(entityLife.Get(EntityLife.TYPE.ARMOR_ENERGETIC));
        }
    }
}
