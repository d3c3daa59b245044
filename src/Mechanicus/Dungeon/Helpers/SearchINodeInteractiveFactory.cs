using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The interactive nodes in play.
    /// </summary>
    public static class SearchINodeInteractiveFactory
    {
        /// <summary>
        /// The active ones that can still be run.
        /// </summary>
        public static List<INodeInteractive> GetAllActiveCanExecute()
        {
            return Search.INodeInteractives.FindAll(SearchINodeInteractiveConstraints.CanExecute);
        }
    }
}
