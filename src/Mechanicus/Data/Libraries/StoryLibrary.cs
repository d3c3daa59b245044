/*
 * Holds references that are assigned in the inspector and read by story and tutorial code. These
 * are StoryDialog assets for intros, the hub, exploration and battle tutorials, and per-enemy
 * battle dialogs, plus the tutorial dungeon, its end event and rooms, boss rooms, tutorial
 * entities and named mission assets. Most fields are public and read directly. Seven dialogs
 * instead come as pairs of private fields, and a matching read-only property picks the gamepad or
 * the other variant on every read by asking ControllerManager for the current controller type.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Sirenix.OdinInspector;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;

namespace Mechanicus.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    public class StoryLibrary : AssetLibrary
    {
        /// <summary>
        /// The numbered arkMech intro dialogs, and the other fields without a BoxGroup, show in the
        /// inspector outside any titled box.
        /// </summary>
        public StoryDialog arkMech01Intro;
        public StoryDialog arkMech02Intro;
        public StoryDialog arkMech03Intro;

        public StoryDialog arkMechMainGoalDialog1;
        public StoryDialog arkMechMainGoalDialog2;

        public StoryDialog introDialogFaustiniusReditus;
        public StoryDialog introDialogIntroduiceCharacters;

        /// <summary>
        /// Odin Inspector draws every field that has the same BoxGroup title inside one box; the
        /// attribute changes only the editor layout, not how the value is stored or read.
        /// </summary>
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubActionsAwakening;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubMissions;
        /// <summary>
        /// Private but serialized, so Unity still stores the inspector assignment while outside
        /// code cannot read the field itself. It is reached only through TutoHubDeployment, which
        /// returns either this dialog or the gamepad twin below; the = null initializer only spells
        /// out the default.
        /// </summary>
        [BoxGroup("Tuto Hub")]
        [SerializeField]
        private StoryDialog tutoHubDeployment = null;
        /// <summary>
        /// Gamepad twin of the dialog above; if it is left unassigned, TutoHubDeployment returns
        /// null whenever the controller type is GAMEPAD, even if the other variant is set.
        /// </summary>
        [BoxGroup("Tuto Hub")]
        [SerializeField]
        private StoryDialog tutoHubDeploymentGamepad = null;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubTechWeapons;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubTechBackpack;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubTechTroops;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubTechShip;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubTechCanticle;
        /// <summary>
        /// A second private pair, reached through TutoHubTeam. The same pattern is used for
        /// tutoHubEquipItem, tutoExploExplained, tutoBattleBeginTurnTP, tutoBattleDeployment and
        /// tutoBattleNoMoreActions, seven pairs in all.
        /// </summary>
        [BoxGroup("Tuto Hub")]
        [SerializeField]
        private StoryDialog tutoHubTeam = null;
        [BoxGroup("Tuto Hub")]
        [SerializeField]
        private StoryDialog tutoHubTeamGamepad = null;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubCustomization;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubSkills;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubLevelUp;
        [BoxGroup("Tuto Hub")]
        public StoryDialog tutoHubSkillsMulti;
        [BoxGroup("Tuto Hub")]
        [SerializeField]
        private StoryDialog tutoHubEquipItem = null;
        [BoxGroup("Tuto Hub")]
        [SerializeField]
        private StoryDialog tutoHubEquipItemGamepad = null;

        [BoxGroup("Tuto Explo")]
        [SerializeField]
        private StoryDialog tutoExploBegin = null;
        [BoxGroup("Tuto Explo")]
        public StoryDialog tutoExploFirstRoom;
        [BoxGroup("Tuto Explo")]
        public StoryDialog tutoExploEndFirstEvent;
        [BoxGroup("Tuto Explo")]
        public StoryDialog tutoExploRoomFight;
        [BoxGroup("Tuto Explo")]
        public StoryDialog tutoExploRoomObjective;
        [BoxGroup("Tuto Explo")]
        public StoryDialog tutoExploAwakeIncrease;
        [BoxGroup("Tuto Explo")]
        public StoryDialog tutoExploEndEventFight;
        /// <summary>
        /// The exploration tutorial's only paired dialog, read through TutoExploExplained.
        /// </summary>
        [BoxGroup("Tuto Explo")]
        [SerializeField]
        private StoryDialog tutoExploExplained = null;
        [BoxGroup("Tuto Explo")]
        [SerializeField]
        private StoryDialog tutoExploExplainedGamepad = null;

        /// <summary>
        /// Battle tutorial dialogs; three of them, begin-turn TP, deployment and no more actions,
        /// are private pairs that are read through properties, and the rest are public fields.
        /// </summary>
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleBegin;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleCollectArchive;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleEndTurnDelay;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleServitorHit;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleSelectWeaponAllOutOfRange;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleSelectServoskull;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleNecronRevealLife;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleSelectMoveCognition;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleDamageUnknown;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleKillCritical;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleKillReanimate;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleDesintegrate;
        [BoxGroup("Tuto Battle")]
        [SerializeField]
        private StoryDialog tutoBattleBeginTurnTP = null;
        [BoxGroup("Tuto Battle")]
        [SerializeField]
        private StoryDialog tutoBattleBeginTurnTPGamepad = null;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleBeginTurnCanUseSkillCognition;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleDataAcquisition;
        [BoxGroup("Tuto Battle")]
        [SerializeField]
        private StoryDialog tutoBattleDeployment = null;
        [BoxGroup("Tuto Battle")]
        [SerializeField]
        private StoryDialog tutoBattleDeploymentGamepad = null;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleCanticle;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleBeginTurnTroop;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleAggroInMelee;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleOpportunityNecronMove;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleMachineSpirit;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleReinforcement;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleCognitionGauge;
        [BoxGroup("Tuto Battle")]
        [SerializeField]
        private StoryDialog tutoBattleNoMoreActions = null;
        [BoxGroup("Tuto Battle")]
        [SerializeField]
        private StoryDialog tutoBattleNoMoreActionsGamepad = null;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleBossExplo;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleServitorDie;
        [BoxGroup("Tuto Battle")]
        public StoryDialog tutoBattleNoosphereView;

        /// <summary>
        /// Per-enemy dialogs. Most are a single "Start" dialog for each Canoptek, Necron or
        /// Immortal type, plus a few for a specific moment: dialogCanoptekSpyderSpawn,
        /// dialogCanoptekWraithInvisible and dialogNecronLychguardShieldCounterAttack. This class
        /// does not decide when any of them plays.
        /// </summary>
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogCanoptekAcanthriteStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogCanoptekScarabStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogCanoptekSpyderStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogCanoptekSpyderSpawn;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogCanoptekWraithStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogCanoptekWraithInvisible;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronCryptekStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronDeathmarkStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronDestroyerStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronFlayedOneStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronHeavyDestroyerStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogImmortalGaussStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogImmortalTeslaStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronLordStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronLychguardShieldStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronLychguardShieldCounterAttack;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronLychguardWarscytheStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronPraetorianPcStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronPraetorianRoCStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronVargardStart;
        [BoxGroup("Battle Dialog")]
        public StoryDialog dialogNecronWarriorStart;

        /// <summary>
        /// Tutorial structure (dungeon template, end event, first and last fight rooms) followed by
        /// one RoomData per named boss; all are plain references with no lookup by key.
        /// </summary>
        public DungeonTemplate tutorialDungeon;
        public DungeonEvent tutorialEndEvent;
        public RoomData tutorialLastFight;
        public RoomData tutorialFirstFight;
        public RoomData bossEkropisFight;
        public RoomData bossAgrolekhFight;
        public RoomData bossUbjaoFight;
        public RoomData bossMhelobFight;
        public RoomData bossNeftuskFight;
        public RoomData bossSzaregonFight;
        public RoomData bossCtanFight;
        public RoomData bossXenarite;

        /// <summary>
        /// AssetsOnly is an Odin Inspector constraint: this list accepts only project assets, not
        /// objects from a scene.
        /// </summary>
        [AssetsOnly]
        public List<EntityControllableDataBase> tutorialEntities;

        /// <summary>
        /// Named mission references held as separate fields; MissionConfig keeps its own list of
        /// missions, and nothing here links the two.
        /// </summary>
        public Mission lordEkropisMission;
        public Mission lordAgrolekhMission;
        public Mission lordUbjaoMission;
        public Mission lordNeftuskMission;
        public Mission lordMhelobMission;
        public Mission lordSzaregonMission;
        public Mission ctanMission;

        /// <summary>
        /// These five fields are returned as stored whether or not the Heretek DLC is owned or
        /// enabled; only MissionConfig.GetAllAvailableMissions applies that filter.
        /// </summary>
        public Mission dlcHeretekX1;
        public Mission dlcHeretekX2;
        public Mission dlcHeretekX3;
        public Mission dlcHeretekX4;
        public Mission dlcHeretekX5;

        /// <summary>
        /// Lists whose length is whatever the inspector holds, so callers must allow for an empty
        /// or null list.
        /// </summary>
        public List<Mission> scaevolaMissions;
        public List<Mission> videxMissions;

        /// <summary>
        /// Does nothing; every field value comes from serialization or later assignment.
        /// </summary>
        public StoryLibrary()
        {
        }

        /// <summary>
        /// Returns the gamepad dialog when ControllerManager reports GAMEPAD, and the other variant
        /// for every other controller type. The check runs on each read, so changing input device
        /// between two reads changes the result, while a caller that keeps the returned dialog
        /// keeps the earlier choice.
        /// </summary>
        public StoryDialog TutoHubDeployment
        {
            get
            {
                if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    return tutoHubDeploymentGamepad;
                }
                return tutoHubDeployment;
            }
        }

        /// <summary>
        /// Same per-read choice, between tutoHubTeamGamepad and tutoHubTeam.
        /// </summary>
        public StoryDialog TutoHubTeam
        {
            get
            {
                if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    return tutoHubTeamGamepad;
                }
                return tutoHubTeam;
            }
        }

        /// <summary>
        /// Same per-read choice, between tutoHubEquipItemGamepad and tutoHubEquipItem.
        /// </summary>
        public StoryDialog TutoHubEquipItem
        {
            get
            {
                if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    return tutoHubEquipItemGamepad;
                }
                return tutoHubEquipItem;
            }
        }

        /// <summary>
        /// Same per-read choice for the exploration pair; any controller type other than GAMEPAD
        /// falls through to tutoExploExplained.
        /// </summary>
        public StoryDialog TutoExploExplained
        {
            get
            {
                if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    return tutoExploExplainedGamepad;
                }
                return tutoExploExplained;
            }
        }

        /// <summary>
        /// Same per-read choice, between tutoBattleBeginTurnTPGamepad and tutoBattleBeginTurnTP.
        /// </summary>
        public StoryDialog TutoBattleBeginTurnTP
        {
            get
            {
                if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    return tutoBattleBeginTurnTPGamepad;
                }
                return tutoBattleBeginTurnTP;
            }
        }

        /// <summary>
        /// Same per-read choice for battle deployment; kept separate from TutoHubDeployment, which
        /// reads the hub pair.
        /// </summary>
        public StoryDialog TutoBattleDeployment
        {
            get
            {
                if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    return tutoBattleDeploymentGamepad;
                }
                return tutoBattleDeployment;
            }
        }

        /// <summary>
        /// Same per-read choice, between tutoBattleNoMoreActionsGamepad and
        /// tutoBattleNoMoreActions.
        /// </summary>
        public StoryDialog TutoBattleNoMoreActions
        {
            get
            {
                if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    return tutoBattleNoMoreActionsGamepad;
                }
                return tutoBattleNoMoreActions;
            }
        }
    }
}
