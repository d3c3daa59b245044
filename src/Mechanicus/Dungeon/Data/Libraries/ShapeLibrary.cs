/*
 * Asset library of prefabs for range areas, a cone area, hover and attack lines, and the shield,
 * attack, support and noosphere radius markers.
 */
using Mechanicus.Dungeon.Data.Level;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.Decals;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    public class ShapeLibrary : AssetLibrary
    {
        public GameObject prefabAreaRange;
        public GameObject prefabAreaNoosphereRange;
        public UnlitConeObject prefabConeArea;

        public GameObject prefabHoverMove;
        public GameObject prefabAttackLine;
        public GameObject prefabShieldRadius;
        public GameObject prefabAttackRadius;
        public GameObject prefabSupportRadius;
        public GameObject prefabNoosphereRadius;
    }
}
