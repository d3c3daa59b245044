/*
 * Holds serialized references to visual effects, one public field per effect, so other code can
 * fetch a specific prefab or component from a single library object instead of locating each asset
 * itself. It derives from AssetLibrary and adds no methods, so all behaviour comes from the base
 * type and from whoever reads these fields. Values are assigned in the Unity inspector, where
 * Odin's TabGroup attributes sort the fields into Mechanicus, Necrons, Xenarite and Effects tabs.
 * Nothing in this class checks that a slot is filled, so a caller reading a slot left empty in the
 * inspector gets no effect.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Vfxs;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Libraries
{
    /// <summary>
    /// The class carries ScriptExecutionAttribute with -9999 and declares only fields. Every
    /// TabGroup here names a tab but no group id, so all tabs fall into Odin's default group. The
    /// true passed on the first Mechanicus tab is Odin's fixed-height flag, and it applies to that
    /// shared group rather than to one tab.
    /// </summary>
    [ScriptExecutionAttribute(-9999)]
    public class VFXLibrary : AssetLibrary
    {
        // * Mechanicus
        [TabGroup("Mechanicus", true)]
        public VFXMacroPistolContainer macroPistolAttack;
        [TabGroup("Mechanicus")]
        public VFXPhosphorBlastPistolContainer phosphorBlastPistolAttack;
        [TabGroup("Mechanicus")]
        public VFXPhosphorSerpentaContainer phosphorSerpentaAttack;
        [TabGroup("Mechanicus")]
        public VFXPhosphorBlasterBarrelContainer phosphorBlasterBarrelAttack;
        [TabGroup("Mechanicus")]
        public VFXPhosphorBlasterContainer phosphorBlasterAttack;
        [TabGroup("Mechanicus")]
        public VFXHeavyPhosphorBlasterBarrelContainer heavyPhosphorBlasterBarrelAttack;
        [TabGroup("Mechanicus")]
        public VFXHeavyPhosphorBlasterContainer heavyPhosphorBlasterAttack;
        [TabGroup("Mechanicus")]
        public VFXArcPistolContainer arcPistolAttack;
        /// <summary>
        /// Each public field name is the key Unity uses to store its assigned reference in saved
        /// assets. Renaming a field, including the Ligthning spellings, makes existing assignments
        /// drop unless FormerlySerializedAs carries the old name.
        /// </summary>
        [TabGroup("Mechanicus")]
        public VFXArcPistolLightningContainer arcPistolLigthning;
        [TabGroup("Mechanicus")]
        public VFXArcPistolLightningFloorContainer arcPistolLigthningFloor;
        [TabGroup("Mechanicus")]
        public VFXArcRifleContainer arcRifleAttack;
        [TabGroup("Mechanicus")]
        public VFXArcRifleLightningContainer arcRifleLigthning;
        [TabGroup("Mechanicus")]
        public VFXArcRifleLightningFloorContainer arcRifleLigthningFloor;
        [TabGroup("Mechanicus")]
        public VFXHeavyArcRifleContainer heavyArcRifleAttack;
        [TabGroup("Mechanicus")]
        public VFXHeavyArcRifleLightningContainer heavyArcRifleLigthning;
        [TabGroup("Mechanicus")]
        public VFXHeavyArcRifleLightningFloorContainer heavyArcRifleLigthningFloor;
        [TabGroup("Mechanicus")]
        public VFXEradicationRayContainer eradicationRayAttack;
        [TabGroup("Mechanicus")]
        public VFXEradicationRayHitContainer eradicationRayHitExplosion;
        [TabGroup("Mechanicus")]
        public VFXVolkiteBlasterContainer volkiteBlasterAttack;
        /// <summary>
        /// This slot has the same container type as volkiteBlasterAttack but is a separate field,
        /// so the Xenos variant can be given a different asset while the calling code stays the
        /// same.
        /// </summary>
        [TabGroup("Mechanicus")]
        public VFXVolkiteBlasterContainer volkiteBlasterXenosAttack;
        /// <summary>
        /// The Xenos volkite lightning and its floor slot use the TeslaCarbine lightning container
        /// types, the same types as teslaCarbineLightningAttack and teslaCarbineLigthningFloor in
        /// the Necrons tab. Changing those container types affects both tabs.
        /// </summary>
        [TabGroup("Mechanicus")]
        public VFXTeslaCarbineLightningContainer volkiteBlasterXenosLightningAttack;
        [TabGroup("Mechanicus")]
        public VFXTeslaCarbineLightningFloorContainer volkiteBlasterXenosLigthningFloor;
        [TabGroup("Mechanicus")]
        public VFXPlasmaCaliverContainer plasmaCaliverAttack;
        [TabGroup("Mechanicus")]
        public VFXPlasmaCaliverHitContainer plasmaCaliverHit;
        [TabGroup("Mechanicus")]
        public VFXPlasmaCulverinContainer plasmaCulverinAttack;
        [TabGroup("Mechanicus")]
        public VFXPlasmaCulverinHitContainer plasmaCulverinHit;
        [TabGroup("Mechanicus")]
        public VFXGammaPistolContainer gammaPistolAttack;
        /// <summary>
        /// This is a second VFXGammaPistolContainer slot, kept apart from gammaPistolAttack so the
        /// Xenos version can point at another asset.
        /// </summary>
        [TabGroup("Mechanicus")]
        public VFXGammaPistolContainer gammaPistolXenosAttack;
        [TabGroup("Mechanicus")]
        public VFXCognisFlammerContainer cognisFlammerAttack;
        [TabGroup("Mechanicus")]
        public VFXCognisFlammerHitContainer cognisFlammerHit;
        [TabGroup("Mechanicus")]
        public VFXIncendineCombustorContainer incendineCombustorAttack;
        /// <summary>
        /// Three fields share VFXIncendineCombustorContainer: the base attack, the Kastelan attack
        /// and the Kastelan 360 attack. All three use the single incendineCombustorHit slot for
        /// their hit effect.
        /// </summary>
        [TabGroup("Mechanicus")]
        public VFXIncendineCombustorContainer incendineCombustorKastelanAttack;
        [TabGroup("Mechanicus")]
        public VFXIncendineCombustorContainer incendineCombustorKastelan360Attack;
        [TabGroup("Mechanicus")]
        public VFXIncendineCombustorHitContainer incendineCombustorHit;
        [TabGroup("Mechanicus")]
        public VFXTorsionCannonContainer torsionCannonAttack;
        /// <summary>
        /// This Kataphron variant reuses the torsion cannon container type and shares
        /// torsionCannonHit with the base attack.
        /// </summary>
        [TabGroup("Mechanicus")]
        public VFXTorsionCannonContainer torsionCannonAttackKataphron;
        [TabGroup("Mechanicus")]
        public VFXTorsionCannonHitContainer torsionCannonHit;
        [TabGroup("Mechanicus")]
        public VFXHeavyGravCannonContainer heavyGravCannonAttack;
        [TabGroup("Mechanicus")]
        public VFXHeavyGravCannonHitContainer heavyGravCannonHit;
        [TabGroup("Mechanicus")]
        public VFXSolarAtomiserContainer solarAtomiserAttack;
        [TabGroup("Mechanicus")]
        public VFXSolarAtomiserHitContainer solarAtomiserHit;
        /// <summary>
        /// Unlike the torsion and incendine variants, the Xenarite solar atomiser has its own hit
        /// slot as well as its own attack slot, giving two parallel pairs of the same two types.
        /// </summary>
        [TabGroup("Mechanicus")]
        public VFXSolarAtomiserContainer solarAtomiserXenariteAttack;
        [TabGroup("Mechanicus")]
        public VFXSolarAtomiserHitContainer solarAtomiserXenariteHit;
        [TabGroup("Mechanicus")]
        public VFXGalvanicRifleContainer galvanicRifleAttack;
        [TabGroup("Mechanicus")]
        public VFXRadiumCarbineContainer radiumCarbineAttack;
        /// <summary>
        /// The taser goad and power sword slots are plain VFX rather than container types, like
        /// most single-effect entries further down.
        /// </summary>
        [TabGroup("Mechanicus")]
        public VFX taserGoadAttack;
        [TabGroup("Mechanicus")]
        public VFX powerSwordAttack;
        [TabGroup("Mechanicus")]
        public VFXArcScourgeContainer arcScourgeAttack;
        [TabGroup("Mechanicus")]
        public VFXFlechetteBlasterContainer flechetteBlasterAttack;

        // * Necrons
        [TabGroup("Necrons")]
        public VFXGaussFlayerContainer gaussFlayerAttack;
        /// <summary>
        /// The Immortal gauss flayer has its own container type, distinct from
        /// VFXGaussFlayerContainer, so the two are not interchangeable in the inspector.
        /// </summary>
        [TabGroup("Necrons")]
        public VFXImmortalGaussFlayerContainer gaussFlayerImmortalAttack;
        [TabGroup("Necrons")]
        public VFXGaussFlayerOverloadContainer gaussFlayerOverloadAttack;
        [TabGroup("Necrons")]
        public VFXTeslaCarbineContainer teslaCarbineAttack;
        /// <summary>
        /// These two Tesla carbine slots share their types with the Xenos volkite fields in the
        /// Mechanicus tab but are assigned separately.
        /// </summary>
        [TabGroup("Necrons")]
        public VFXTeslaCarbineLightningContainer teslaCarbineLightningAttack;
        [TabGroup("Necrons")]
        public VFXTeslaCarbineLightningFloorContainer teslaCarbineLigthningFloor;
        [TabGroup("Necrons")]
        public VFX flayedOnesImpact;
        [TabGroup("Necrons")]
        public VFXLivingMetal livingMetal;
        [TabGroup("Necrons")]
        public VFX lordHealAll;
        [TabGroup("Necrons")]
        public VFX jetpackJumpStart;
        [TabGroup("Necrons")]
        public VFX jetpackAOE;
        /// <summary>
        /// jetpackTrail is typed GameObject rather than VFX, so callers receive a raw object
        /// reference instead of a VFX component.
        /// </summary>
        [TabGroup("Necrons")]
        public GameObject jetpackTrail;
        /// <summary>
        /// Three fields share VFXRodOfCovenantContainer, one each for the rod, the cryptek and
        /// mhelob ranged attacks, so each unit can be given its own asset.
        /// </summary>
        [TabGroup("Necrons")]
        public VFXRodOfCovenantContainer rodOfCovenantRangeAttack;
        [TabGroup("Necrons")]
        public VFXRodOfCovenantContainer cryptekRangeAttack;
        [TabGroup("Necrons")]
        public VFXRodOfCovenantContainer mhelobRangeAttack;
        [TabGroup("Necrons")]
        public VFXParticleCasterContainer particleCasterRangeAttack;
        [TabGroup("Necrons")]
        public VFXSynapticDisintegratorContainer synapticDisintegratorAttack;
        [TabGroup("Necrons")]
        public VFXCuttingBeamContainer cuttingBeam;
        [TabGroup("Necrons")]
        public VFX cryptekHeal;
        [TabGroup("Necrons")]
        public VFX cryptekBuff;
        [TabGroup("Necrons")]
        public VFXDestroyerGaussCannonContainer destroyerGaussCannonAttack;
        /// <summary>
        /// The charge-up effects for both destroyer gauss cannons are plain VFX slots, separate
        /// from their attack containers.
        /// </summary>
        [TabGroup("Necrons")]
        public VFX destroyerGaussCannonLoading;
        [TabGroup("Necrons")]
        public VFXDestroyerHeavyGaussCannonContainer destroyerHeavyGaussCannonAttack;
        [TabGroup("Necrons")]
        public VFX destroyerHeavyGaussCannonLoading;
        [TabGroup("Necrons")]
        public VFX szaregonAreaEffectMelee;
        [TabGroup("Necrons")]
        public VFX agrolekhAreaEffectMelee;
        [TabGroup("Necrons")]
        public VFX ctanFireballStaticArea;
        [TabGroup("Necrons")]
        public VFX ctanFireballMoveableExplode;
        [TabGroup("Necrons")]
        public VFXFireballContainer fireballAttack;
        [TabGroup("Necrons")]
        public VFXFireballHitContainer fireballHit;

        // * Xenarites
        [TabGroup("Xenarite")]
        public VFX epsilusAreaEffectMelee;

        // * Effects
        [TabGroup("Effects")]
        public VFXAreaVoidContainer areaVoid;
        [TabGroup("Effects")]
        public VFX noosphereTrigger;
        [TabGroup("Effects")]
        public VFX prayerUsed;
        [TabGroup("Effects")]
        public VFX bloodDamage;
        [TabGroup("Effects")]
        public VFX burnOverheat;
        [TabGroup("Effects")]
        public VFX cognitionUse;
        [TabGroup("Effects")]
        public VFX cognitionExtraction;
        [TabGroup("Effects")]
        public VFX cognitionExtractionAlone;
        [TabGroup("Effects")]
        public VFX cognitionRefill;
        [TabGroup("Effects")]
        public VFX electricDamage;
        [TabGroup("Effects")]
        public VFX fireDamage;
        [TabGroup("Effects")]
        public VFX acidDamage;
        [TabGroup("Effects")]
        public VFX genericBuffAdded;
        [TabGroup("Effects")]
        public VFX genericDebuffAdded;
        [TabGroup("Effects")]
        public VFX heal;
        [TabGroup("Effects")]
        public VFX healXenarite;
        [TabGroup("Effects")]
        public VFX phaseShifting;
        [TabGroup("Effects")]
        public VFX repairSparks;
        /// <summary>
        /// The three impact levels, and the three Xenos levels below them, are independent slots.
        /// Code choosing an intensity has to pick the matching field, because no collection or
        /// index ties them together.
        /// </summary>
        [TabGroup("Effects")]
        public VFX impactLvl1;
        [TabGroup("Effects")]
        public VFX impactLvl2;
        [TabGroup("Effects")]
        public VFX impactLvl3;
        [TabGroup("Effects")]
        public VFX impactXenosLvl1;
        [TabGroup("Effects")]
        public VFX impactXenosLvl2;
        [TabGroup("Effects")]
        public VFX impactXenosLvl3;
        [TabGroup("Effects")]
        public VFX impactDeformation;
        [TabGroup("Effects")]
        public VFX impactNecronMelee;
        [TabGroup("Effects")]
        public VFX impactNecronSpyder;
        [TabGroup("Effects")]
        public VFX impactMechadendriteXenos;
        [TabGroup("Effects")]
        public VFX spyderSpawnScarab;
        [TabGroup("Effects")]
        public VFX lychguardRageStart;
        [TabGroup("Effects")]
        public VFX impactKastelan;
        [TabGroup("Effects")]
        public VFX servoskullScanObject;
        [TabGroup("Effects")]
        public VFX spawnUnits;
        [TabGroup("Effects")]
        public VFX tauntArea;
        [TabGroup("Effects")]
        public VFX tauntAreaLoop;
        /// <summary>
        /// attackLine and attackLineWithoutDirection share the VFXAttackLine type. Only the asset
        /// assigned to each slot separates them, so swapping the assignments swaps the behaviour
        /// callers get.
        /// </summary>
        [TabGroup("Effects")]
        public VFXAttackLine attackLine;
        [TabGroup("Effects")]
        public VFXAttackLine attackLineWithoutDirection;
        [TabGroup("Effects")]
        public VFX attackDirection;
        [TabGroup("Effects")]
        public VFXDefensiveLine defensiveLine;
        [TabGroup("Effects")]
        public VFXPlatformPath platformPath;
        [TabGroup("Effects")]
        public VFX refractorShieldHit;
        /// <summary>
        /// Each highlight colour and tutorial variant is its own VFX slot rather than one effect
        /// with a colour parameter, so adding a colour means adding a field here.
        /// </summary>
        [TabGroup("Effects")]
        public VFX highlightGridNodeBlue;
        [TabGroup("Effects")]
        public VFX highlightGridNodeRed;
        [TabGroup("Effects")]
        public VFX highlightGridNodeTutoBlue;
        [TabGroup("Effects")]
        public VFX highlightGridNodeTutoRed;
        [TabGroup("Effects")]
        public VFX highlightGridNodeTutoOrange;
        [TabGroup("Effects")]
        public VFX highlightGridNodeScanGreen;
        [TabGroup("Effects")]
        public VFX necronDeathReviveState;
        [TabGroup("Effects")]
        public VFX necronArea;
        [TabGroup("Effects")]
        public VFX necronGeneratorIdle;
        /// <summary>
        /// The generator and Neftusk pillar lightning slots use dedicated container types, unlike
        /// the plain VFX necron entries around them.
        /// </summary>
        [TabGroup("Effects")]
        public VFXGeneratorLightningContainer necronGeneratorLightning;
        [TabGroup("Effects")]
        public VFXNeftuskPillarLightningContainer necronNeftuskPillarLightning;
        [TabGroup("Effects")]
        public VFX necronPropDestroyed;
        [TabGroup("Effects")]
        public VFX ctanFireballDestroyed;
        [TabGroup("Effects")]
        public VFX arrowDirection;
        [TabGroup("Effects")]
        public VFX forbiddenGridNode;
        [TabGroup("Effects")]
        public VFX highlightGridNodeOpportunity;
        [TabGroup("Effects")]
        public VFX highlightDestroyObjective;
        [TabGroup("Effects")]
        public VFX highlightGridNodeCollect;
        [TabGroup("Effects")]
        public VFX impactUbjao;
        [TabGroup("Effects")]
        public VFX impactSzaregon;
        [TabGroup("Effects")]
        public VFX agrolekhGlitches;
        [TabGroup("Effects")]
        public VFX impactLychgard;
        [TabGroup("Effects")]
        public VFX mhelobCognitionSteal;
        [TabGroup("Effects")]
        public VFX szaregonTeleportBegin;
        [TabGroup("Effects")]
        public VFX szaregonTeleportEnd;
        [TabGroup("Effects")]
        public VFX ctanFireballSpawn;
        /// <summary>
        /// ctanFireWave is the only VFXCtanFireWave slot. It sits in the Effects tab, apart from
        /// the other C'tan fireball fields in the Necrons tab.
        /// </summary>
        [TabGroup("Effects")]
        public VFXCtanFireWave ctanFireWave;
    }
}
