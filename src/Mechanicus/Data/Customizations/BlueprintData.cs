using System;

namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// The blueprint a piece of gear shown in the hub comes from, e.g. a shop offer; gear already
    /// owned has none.
    /// </summary>
    [Serializable]
    public class BlueprintData
    {
        public Blueprint blueprint;
    }
}
