/*
 * Owns the FMOD event instances for dungeon ambiance and music, builds them in Initialize and
 * decides which one plays. Ambiance goes through currentAmbiance: StartAmbiance fades out what is
 * stored there, picks a loop by tileset and then by mission, and starts it, while StopAmbiance and
 * StartCtanLiftFalling stop it again. Exploration, fight preparation and normal battle music each
 * rotate through their variants with a static counter, so a rotation carries over to the next
 * library instance. GetBattleMusic only returns an instance and leaves starting it to the caller,
 * and OnDestroy stops everything when the library goes away.
 */
using ZenveVik.AssetLibrary;
using UnityEngine;
using ZenveVik.Utils;
using ZenveVik.Utils.Fmod;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    public class SoundLibrary : AssetLibrary
    {
        /// <summary>
        /// The loop StartAmbiance last stored; it is null until the first call, which is why other
        /// uses check it before stopping.
        /// </summary>
        public FmodEventInstance currentAmbiance;
        
        FmodEventInstance ambAgrolekh;
        FmodEventInstance ambdeBase;
        FmodEventInstance ambMelhob;
        FmodEventInstance ambNetfusk;
        FmodEventInstance ambUbjao;
        FmodEventInstance ambHeretek;
        FmodEventInstance ambSzaregonAvecCthan;
        FmodEventInstance ambSzaregonSansCthan;
        FmodEventInstance ambCtanLiftFalling;

        /// <summary>
        /// Per-mission loops that replace the tileset choice in StartAmbiance; the fourth and fifth
        /// use the same event path as ambHeretek but are separate objects.
        /// </summary>
        FmodEventInstance ambdlcHeretekX1;
        FmodEventInstance ambdlcHeretekX2;
        FmodEventInstance ambdlcHeretekX3;
        FmodEventInstance ambdlcHeretekX4;
        FmodEventInstance ambdlcHeretekX5;

        public FmodEventInstance sfxChangeAwakeningLevel;
        public FmodEventInstance M_Amb_EnterNoosphere;
        public FmodEventInstance noosphereSnapshot;

        public FmodEventInstance M_Music_Boss_01_03;
        public FmodEventInstance M_Music_Boss_02_04_06;

        FmodEventInstance M_Music_Explo_1;
        FmodEventInstance M_Music_Explo_2;
        FmodEventInstance M_Music_Explo_3;
        FmodEventInstance M_Music_Explo_4;
        /// <summary>
        /// Static position in the four-track exploration rotation, cycled 0, 1, 2, 3, 0 by
        /// StartExploMusic.
        /// </summary>
        static int preparationMusicExploIndex;
        
        FmodEventInstance M_Music_Preparation_Fight_1;
        FmodEventInstance M_Music_Preparation_Fight_2;
        /// <summary>
        /// Static switch between the two preparation instances, cycling 0, 1, 0.
        /// </summary>
        static int preparationMusicFightIndex;

        /// <summary>
        /// Keeps StartExploMusic from starting a second track while one runs; StopExploMusic clears
        /// it.
        /// </summary>
        bool exploMusicStarted;

        public FmodEventInstance M_Music_Fight_1;
        public FmodEventInstance M_Music_Fight_2;
        public FmodEventInstance M_Music_Fight_3;
        public FmodEventInstance M_Music_Fight_4;
        public FmodEventInstance M_Music_Fight_5;

        public FmodBusInstance Bus_Sfx_Master_Reverb;

        /// <summary>
        /// Static position in the five-track normal battle rotation of GetBattleMusic, running 0 to
        /// 4 and then wrapping to 0.
        /// </summary>
        static int preparationMusicFightBattleIndex;

        /// <summary>
        /// Fight event paths in play order, filled and shuffled in Initialize.
        /// </summary>
        static string[] fightMusics;

        /// <summary>
        /// Looked up on each read; Camera.main is null when no camera is tagged MainCamera, and
        /// reading this then throws.
        /// </summary>
        public static GameObject attached => Camera.main.gameObject;

        /// <summary>
        /// Builds every event and bus instance anew; only the static fightMusics order and the
        /// rotation counters carry over from earlier instances.
        /// </summary>
        protected override void Initialize()
        {
            ambAgrolekh = new FmodEventInstance("event:/Ambiance/M_Amb_Agrolekh");
            ambdeBase = new FmodEventInstance("event:/Ambiance/M_Amb_deBase");
            ambMelhob = new FmodEventInstance("event:/Ambiance/M_Amb_Melhob");
            ambNetfusk = new FmodEventInstance("event:/Ambiance/M_Amb_Netfusk");
            ambUbjao = new FmodEventInstance("event:/Ambiance/M_Amb_Ubjao");
            ambHeretek = new FmodEventInstance("event:/Ambiance/M_Amb_SFX_HERETEKarenes_LOOP");
            ambSzaregonAvecCthan = new FmodEventInstance("event:/Ambiance/M_Amb_Szaregon_avec_Cthan");
            ambSzaregonSansCthan = new FmodEventInstance("event:/Ambiance/M_Amb_Szaregon_sans_Cthan");
            ambCtanLiftFalling = new FmodEventInstance("event:/Ambiance/M_Amb_CTHAN_Ascenceur_Loop");


            ambdlcHeretekX1 = new FmodEventInstance("event:/Ambiance/M_Amb_SFX_PremiereAreneDLC_Loop");
            ambdlcHeretekX2 = new FmodEventInstance("event:/Ambiance/M_Amb_SFX_BIBLIOTHEQUE_Loop");
            ambdlcHeretekX3 = new FmodEventInstance("event:/Ambiance/M_Amb_GrosMoteursDLC_Loop");
            ambdlcHeretekX4 = new FmodEventInstance("event:/Ambiance/M_Amb_SFX_HERETEKarenes_LOOP");
            ambdlcHeretekX5 = new FmodEventInstance("event:/Ambiance/M_Amb_SFX_HERETEKarenes_LOOP");

            sfxChangeAwakeningLevel = new FmodEventInstance("event:/Ambiance/M_Amb_RoomMechanism");
            M_Amb_EnterNoosphere = new FmodEventInstance("event:/Ambiance/M_Amb_EnterNoosphere");
            noosphereSnapshot = new FmodEventInstance("snapshot:/Noosphere");

            M_Music_Explo_1 = new FmodEventInstance("event:/Music/M_Music_Explo");
            M_Music_Explo_2 = new FmodEventInstance("event:/Music/M_Music_Explo_2");
            M_Music_Explo_3 = new FmodEventInstance("event:/Music/M_Music_Explo_3");
            M_Music_Explo_4 = new FmodEventInstance("event:/Music/M_Music_Explo_4");

            // The null check makes the shuffle happen once, so later library instances reuse the
            // same fight order instead of a fresh one.
            if (fightMusics == null)
            {
                fightMusics = new[] {
                    "event:/Music/M_Music_Fight01",
                    "event:/Music/M_Music_Fight_2",
                    "event:/Music/M_Music_Fight_3",
                    "event:/Music/M_Music_Fight_4",
                    "event:/Music/M_Music_Fight_5"
                };
                // The result is not assigned, so the code relies on Shuffle reordering the array
                // in place.
                fightMusics.Shuffle();
            }

            // Slots follow the shuffled order, so M_Music_Fight_1 holds whichever path landed
            // first, not necessarily the Fight01 event.
            M_Music_Fight_1 = new FmodEventInstance(fightMusics[0]);
            M_Music_Fight_2 = new FmodEventInstance(fightMusics[1]);
            M_Music_Fight_3 = new FmodEventInstance(fightMusics[2]);
            M_Music_Fight_4 = new FmodEventInstance(fightMusics[3]);
            M_Music_Fight_5 = new FmodEventInstance(fightMusics[4]);

            M_Music_Boss_01_03 = new FmodEventInstance("event:/Music/M_Music_Fight_Boss_01et03");
            M_Music_Boss_02_04_06 = new FmodEventInstance("event:/Music/M_Music_Fight_Boss_02et04et06");
            // Both preparation instances use the same event; StartMusicPreparationFight alternates
            // between them.
            M_Music_Preparation_Fight_1 = new FmodEventInstance("event:/Music/M_Music_Preparation_Fight");
            M_Music_Preparation_Fight_2 = new FmodEventInstance("event:/Music/M_Music_Preparation_Fight");
            Bus_Sfx_Master_Reverb = new FmodBusInstance("Bus:/SFX_MASTER/SFX_Fight_Reverb");
        }

        /// <summary>
        /// Tileset and mission ambiances are covered by stopping currentAmbiance, because
        /// StartAmbiance only starts the loop it stores there; StopExploMusic handles the four
        /// exploration tracks and resets their flag.
        /// </summary>
        void OnDestroy()
        {
            //When quit the game destroy stops the instances
            sfxChangeAwakeningLevel.Stop();
            if (currentAmbiance != null)
                currentAmbiance.Stop();
            ambCtanLiftFalling.Stop();
            M_Music_Boss_01_03.Stop();
            M_Music_Boss_02_04_06.Stop();
            M_Amb_EnterNoosphere.Stop();
            noosphereSnapshot.Stop();
            M_Music_Fight_1.Stop();
            M_Music_Fight_2.Stop();
            M_Music_Fight_3.Stop();
            M_Music_Fight_4.Stop();
            M_Music_Fight_5.Stop();
            StopExploMusic();
            M_Music_Preparation_Fight_1.Stop();
            M_Music_Preparation_Fight_2.Stop();
            FmodConfig.StopBattleMusic();
        }

        /// <summary>
        /// Checks named story rooms first, each mapped to one of the two boss tracks, then gives
        /// M_Music_Boss_01_03 to any fight with a lord, and otherwise returns the next of the five
        /// shuffled fight tracks. Boss and lord fights return before the counter, so they do not
        /// advance the rotation. Example: with the counter at 4 a normal fight gets M_Music_Fight_5
        /// and the counter goes back to 0, so the next normal fight gets M_Music_Fight_1.
        /// </summary>
        public FmodEventInstance GetBattleMusic(RoomData roomData, bool enableLord, BattleManager.DIFFICULTY difficulty)
        {
            FmodEventInstance res = null;

            if (roomData == AssetLibrary.Get<StoryLibrary>().tutorialLastFight)
            {
                return M_Music_Boss_01_03;
            }

            if (roomData == AssetLibrary.Get<StoryLibrary>().bossEkropisFight)
            {
                return M_Music_Boss_01_03;
            }
            if (roomData == AssetLibrary.Get<StoryLibrary>().bossAgrolekhFight)
            {
                return M_Music_Boss_02_04_06;
            }
            if (roomData == AssetLibrary.Get<StoryLibrary>().bossUbjaoFight)
            {
                return M_Music_Boss_01_03;
            }
            if (roomData == AssetLibrary.Get<StoryLibrary>().bossMhelobFight)
            {
                return M_Music_Boss_02_04_06;
            }
            if (roomData == AssetLibrary.Get<StoryLibrary>().bossNeftuskFight)
            {
                return M_Music_Boss_02_04_06;
            }
            if (roomData == AssetLibrary.Get<StoryLibrary>().bossSzaregonFight)
            {
                return M_Music_Boss_02_04_06;
            }
            if (roomData == AssetLibrary.Get<StoryLibrary>().bossCtanFight)
            {
                return M_Music_Boss_02_04_06;
            }

            if (roomData == AssetLibrary.Get<StoryLibrary>().bossXenarite)
            {
                return M_Music_Boss_01_03;
            }

            if (enableLord)
            {
                return M_Music_Boss_01_03;
            }

            if (preparationMusicFightBattleIndex == 0)
            {
                preparationMusicFightBattleIndex++;
                return M_Music_Fight_1;
            }
            if (preparationMusicFightBattleIndex == 1)
            {
                preparationMusicFightBattleIndex++;
                return M_Music_Fight_2;
            }
            if (preparationMusicFightBattleIndex == 2)
            {
                preparationMusicFightBattleIndex++;
                return M_Music_Fight_3;
            }
            if (preparationMusicFightBattleIndex == 3)
            {
                preparationMusicFightBattleIndex++;
                return M_Music_Fight_4;
            }
            if (preparationMusicFightBattleIndex == 4)
            {
                preparationMusicFightBattleIndex = 0;
                return M_Music_Fight_5;
            }

            return res;
        }

        /// <summary>
        /// Fades out the previous loop with argument 3, then chooses by tileset, where SZAREGON
        /// also depends on hasCthan and any unlisted tileset falls back to the EKROPIS loop. A
        /// mission matching one of the five DLC missions in StoryLibrary then overrides that
        /// choice; a null or other mission keeps it. The result is stored in currentAmbiance and
        /// started with fadeIn.
        /// </summary>
        public void StartAmbiance(Room.TILESET tileset, float fadeIn, bool hasCthan, Mission mission)
        {
            if (currentAmbiance != null)
                currentAmbiance.Stop(3);

            switch (tileset)
            {
                case Room.TILESET.AGROLEKH:
                    currentAmbiance = ambAgrolekh;
                    break;
                case Room.TILESET.EKROPIS:
                    currentAmbiance = ambdeBase;
                    break;
                case Room.TILESET.MHELOB:
                    currentAmbiance = ambMelhob;
                    break;
                case Room.TILESET.NEFTUSK:
                    currentAmbiance = ambNetfusk;
                    break;
                case Room.TILESET.UBJAO:
                    currentAmbiance = ambUbjao;
                    break;
                case Room.TILESET.SZAREGON:
                    if (hasCthan)
                        currentAmbiance = ambSzaregonAvecCthan;
                    else
                        currentAmbiance = ambSzaregonSansCthan;
                    break;
                case Room.TILESET.ARKMECHANICUS:
                    currentAmbiance = ambHeretek;
                    break;
                default:
                    currentAmbiance = ambdeBase;
                    break;
            }

            if (mission != null)
            {
                if (mission == AssetLibrary.Get<StoryLibrary>().dlcHeretekX1)
                {
                    currentAmbiance = ambdlcHeretekX1;
                }
                if (mission == AssetLibrary.Get<StoryLibrary>().dlcHeretekX2)
                {
                    currentAmbiance = ambdlcHeretekX2;
                }
                if (mission == AssetLibrary.Get<StoryLibrary>().dlcHeretekX3)
                {
                    currentAmbiance = ambdlcHeretekX3;
                }
                if (mission == AssetLibrary.Get<StoryLibrary>().dlcHeretekX4)
                {
                    currentAmbiance = ambdlcHeretekX4;
                }
                if (mission == AssetLibrary.Get<StoryLibrary>().dlcHeretekX5)
                {
                    currentAmbiance = ambdlcHeretekX5;
                }
            }

            currentAmbiance.Start(fadeIn);
        }

        /// <summary>
        /// Fades out both the current ambiance and the lift loop, so whichever is playing stops.
        /// </summary>
        public void StopAmbiance(float fadeOut)
        {
            if (currentAmbiance != null)
                currentAmbiance.Stop(fadeOut);
            if(ambCtanLiftFalling != null)
                ambCtanLiftFalling.Stop(fadeOut);
        }

        /// <summary>
        /// StopAmbiance fades out the current ambiance and any earlier lift loop, and the same
        /// value 2 is then passed as the lift loop's fade-in, whatever the variable's name says.
        /// </summary>
        public void StartCtanLiftFalling()
        {

            var fadeOut = 2f;
            StopAmbiance(fadeOut);

            if (ambCtanLiftFalling != null)
                ambCtanLiftFalling.Start(fadeOut);
        }

        public void StartExploMusic()
        {
            if(exploMusicStarted)
                return;

            // This call also sets exploMusicStarted to false, which is why the flag is set to true
            // only after it.
            StopExploMusic();
            exploMusicStarted = true;

            // Example: the first call in a session plays M_Music_Explo_1 and leaves the index at
            // 1; the fourth plays M_Music_Explo_4 and wraps it to 0.
            if (preparationMusicExploIndex == 0)
            {
                M_Music_Explo_1.Start();
                preparationMusicExploIndex = 1;
            }
            else if (preparationMusicExploIndex == 1)
            {
                M_Music_Explo_2.Start();
                preparationMusicExploIndex = 2;
            }
            else if (preparationMusicExploIndex == 2)
            {
                M_Music_Explo_3.Start();
                preparationMusicExploIndex = 3;
            }
            else if (preparationMusicExploIndex == 3)
            {
                M_Music_Explo_4.Start();
                preparationMusicExploIndex = 0;
            }
        }

        /// <summary>
        /// Fades out all four tracks with argument 2, since which one is playing is not stored.
        /// </summary>
        public void StopExploMusic()
        {
            exploMusicStarted = false;

            M_Music_Explo_1.Stop(2);
            M_Music_Explo_2.Stop(2);
            M_Music_Explo_3.Stop(2);
            M_Music_Explo_4.Stop(2);
        }

        /// <summary>
        /// Starts one of the two preparation instances with fade-in 10, alternating on each call
        /// and across library instances; the other instance is not stopped first.
        /// </summary>
        public void StartMusicPreparationFight()
        {
            if (preparationMusicFightIndex == 0)
            {
                M_Music_Preparation_Fight_1.Start(10);
                preparationMusicFightIndex = 1;
            }
            else if (preparationMusicFightIndex == 1)
            {
                M_Music_Preparation_Fight_2.Start(10);
                preparationMusicFightIndex = 0;
            }
        }

        /// <summary>
        /// Both are faded out with argument 3 because either may be the one playing.
        /// </summary>
        public void StopMusicPreparationFight()
        {
            M_Music_Preparation_Fight_1.Stop(3);
            M_Music_Preparation_Fight_2.Stop(3);
        }
    }
}
