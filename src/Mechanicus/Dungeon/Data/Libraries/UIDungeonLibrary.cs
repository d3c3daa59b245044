/*
 * Asset library of dungeon UI assets: post-effect materials for hurt, forbidden, defeat and
 * battle-start screens, HUD and pointer prefabs, victory and defeat camera prefabs, a glyph sprite
 * bank and the icons for event action rewards.
 */
using Mechanicus.Dungeon.Entities;
using ZenveVik.AssetLibrary;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    public class UIDungeonLibrary : AssetLibrary
    {
        [Header("Material")]
        public Material matPostFXHurt;
        public Material matPostFXHurtNecron;
        public Material matPostFXForbidden;
        public Material matPostFXDefeat;
        public Material matPostFXBattleStart;

        [Header("HUD prefabs")]
        public GameObject prefabLoading;
        public GameObject prefabBtnEquipment;
        /// <summary>
        /// Separate pointer prefabs for Mechanicus units and for Necron units.
        /// </summary>
        public NodeDungeonPointer prefabPointerMechanicus;
        public NodeDungeonPointer prefabPointerNecron;

        [Header("Camera Effects")]
        public GameObject prefabVictoryCamera;
        public GameObject prefabDefeatCamera;

        [Header("Sprites")]
        public SpriteBank glyphBank;

        public Sprite iconEventActionRewardLifeUnit;
        public Sprite iconEventActionRewardLifeTp;
        public Sprite iconEventActionRewardCognition;
        public Sprite iconEventActionRewardBlackstone;
        public Sprite iconEventActionRewardBlueprint;
        public Sprite iconEventActionRewardInitiative;
        public Sprite iconEventActionRewardAwakeningLevel;
    }
}
