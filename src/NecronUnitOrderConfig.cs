/*
 * Reorders a list of necron units into the order they act in, using the two type lists that are
 * edited on this asset. When a bleeding-target buff is active, flayed ones are first regrouped by
 * distance to that target. The type buckets are then applied.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Sirenix.Utilities;
using UnityEngine;

[CreateAssetMenu(menuName = "Config/Necron Unit Order Config")]
public class NecronUnitOrderConfig : ScriptableObject
{
    public List<EntityDataBase.TYPE> first;
    public List<EntityDataBase.TYPE> last;
    
    public List<INodeControllable> Order(List<INodeControllable> controllables)
    {
        // Any active, alive destroyable that carries the bleeding-target buff triggers the
        // flayed-one step, and only the first one found is used as the target.
        IEnumerable<INodeDestroyable> flayedOnes =
            SearchINodeDestroyableFactory.GetAllActiveAlive().Where((n) => n is INodeBuffable nb && nb.GetBuffs().Get<BuffFlayedOneBleedingTarget>() != null);

        if (flayedOnes.Any())
        {
            List<NodeNecronFlayedOne> flayedOneNecrons = controllables.FilterCast<NodeNecronFlayedOne>().Convert(n => (NodeNecronFlayedOne)n).ToList();
            INode flayedOneTarget = flayedOnes.First();
            controllables.RemoveAll(c => c is NodeNecronFlayedOne);

            // Flayed ones are moved to the end of the list, nearest to the target first, before
            // the type buckets below are applied.
            var res = flayedOneNecrons.OrderBy(n =>
                Vector3.Distance(n.Node.Position, flayedOneTarget.Position));
            controllables.AddRange(res.Convert(n => (INodeControllable)n));
        }

        // The output is built in three buckets: types in first, in list order; then every type in
        // neither list; then types in last, in list order. FindAll keeps input order within each
        // bucket, so first=[A], last=[C] and input [C1,B1,A1,B2] gives [A1,B1,B2,C1]. A type
        // listed in both goes into the first bucket, and the passed list ends up empty.
        List<INodeControllable> result = new List<INodeControllable>();

        foreach(EntityDataBase.TYPE type in first)
        {
            result.AddRange(controllables.FindAll(c => c.GetEntity().GetEntityType() == type));
            controllables.RemoveAll(c => c.GetEntity().GetEntityType() == type);
        }

        result.AddRange(controllables.FindAll(c => !last.Contains(c.GetEntity().GetEntityType())));
        controllables.RemoveAll(c => !last.Contains(c.GetEntity().GetEntityType()));

        foreach (EntityDataBase.TYPE type in last)
        {
            result.AddRange(controllables.FindAll(c => c.GetEntity().GetEntityType() == type));
            controllables.RemoveAll(c => c.GetEntity().GetEntityType() == type);
        }

        return result;
    }
}
