/*
 * Asset library of line materials for areas, paths and aim targets, and of battle HUD prefabs,
 * kept as references for other code to read.
 */
using Mechanicus.Dungeon.HUD;
using ZenveVik.AssetLibrary;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    public class HUDLibrary : AssetLibrary
    {
        [Header("Materials")]
        public Material matAreaLine;
        public Material matPathLine;
        public Material matLineAimTarget;
        public Material matLineAimTargetAlly;

        /// <summary>
        /// Prefabs and a cursor material shown over battle tiles.
        /// </summary>
        [Header("Battle")]
        public GameObject prefabHUDTileGlitch;
        public Material matHUDCursorPreview;
        public HUDHighlightedNodeInNoosphere prefabHUDHighlightedNodeInNoosphere;
        public HUDRadiusNode prefabHUDRadiusNode;
        public GameObject prefabHUDBlocked;
        public GameObject prefabHUDDefensiveMatrix;
        public GameObject prefabHUDCover1x1;

        //PopUp
        public GameObject prefabHUDTextInfo;
    }
}
