using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A deployment area looks up its grid nodes again on the battle grid, so GetGridNodes gives
    /// the cells it covers now.
    /// </summary>
    public class ActionIAreaSpawnRefreshGridNode : ActionItem<IAreaSpawn>
    {
        public ActionIAreaSpawnRefreshGridNode(IAreaSpawn areaSpawn) : base(areaSpawn)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            item.RefreshGridNode();
        }

        public override void ManageSteps()
        {
        }
    }
}
