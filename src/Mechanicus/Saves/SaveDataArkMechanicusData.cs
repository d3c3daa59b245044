using System.Collections.Generic;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Missions;
using UnityEngine;

namespace Mechanicus.Saves
{
    /// <summary>
    /// The ship part of a save, stored as Meta.sav: the campaign settings, the story, the team,
    /// the technologies, the canticles, the tutorials played, the stats, the resources and the
    /// deployments. GetDefault gives a new campaign; after a load, a part missing from an older
    /// save is created with its default values.
    /// </summary>
    public class SaveDataArkMechanicus : SaveData
    {
        /// <summary>
        /// Canticles of the campaign: those owned, and those chosen for the next deployment.
        /// </summary>
        public class SaveDataCanticles : SaveData
        {
            public List<Canticle> owneds;
            public List<Canticle> preSelected;

            public override void SetDefaultValues()
            {
                owneds = new List<Canticle>();
                preSelected = new List<Canticle>();
            }

            public override void DataLoaded()
            {
                if (owneds == null) owneds = new List<Canticle>();
                if (preSelected == null) preSelected = new List<Canticle>();
            }

            public bool IsCanticleUnlocked(Canticle canticle)
            {
                return canticle != null && owneds != null && owneds.Contains(canticle);
            }
        }

        /// <summary>
        /// Tutorial sequences of the ship by name; true while the sequence is still to be played.
        /// </summary>
        public class SaveDataTutorials : SaveData
        {
            public Dictionary<string, bool> sequences;

            public override void SetDefaultValues()
            {
                sequences = new Dictionary<string, bool>();
            }

            public override void DataLoaded()
            {
                if (sequences == null) sequences = new Dictionary<string, bool>();
            }

            /// <summary>
            /// Marks every known sequence as played.
            /// </summary>
            public void EndAll()
            {
                foreach (string key in new List<string>(sequences.Keys))
                {
                    sequences[key] = false;
                }
            }
        }

        /// <summary>
        /// Blackstone owned on the ship.
        /// </summary>
        public class SaveDataResources : SaveData
        {
            public int data;

            public override void SetDefaultValues()
            {
                data = 0;
            }

            public override void DataLoaded() { }
        }

        /// <summary>
        /// Options of the battles of the campaign.
        /// </summary>
        public class SaveDataBattleOptions : SaveData
        {
            [SerializeField] private bool dialogDisabled;

            public override void SetDefaultValues()
            {
                dialogDisabled = false;
            }

            public override void DataLoaded() { }

            /// <summary>
            /// Silences the dialogs the units say during battles.
            /// </summary>
            public void DisableDialog()
            {
                dialogDisabled = true;
            }
        }

        [SerializeField] private SaveDataArkMechanicusSettings settings;

        public SaveDataArkMechanicusStory story;
        public SaveDataArkMechanicusTeam team;
        public SaveDataArkMechanicusTech tech;
        public SaveDataCanticles canticles;
        public SaveDataTutorials tutorials;
        public SaveDataResources resources;
        public SaveDataBattleOptions battle;
        public StatsContainer gameStats;

        /// <summary>
        /// The deployment under way, null on the ship between missions.
        /// </summary>
        public Deployment currentDeployment;

        /// <summary>
        /// Every finished deployment, in order.
        /// </summary>
        public List<Deployment> deployments;

        public SaveDataArkMechanicusSettings Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        [System.Runtime.Serialization.OnSerializing]
        internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext context)
        {

        }

        [System.Runtime.Serialization.OnDeserialized()]
        internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {

        }

        public static SaveDataArkMechanicus GetDefault()
        {
            SaveDataArkMechanicus data = new SaveDataArkMechanicus();
            data.SetDefaultValues();
            return data;
        }

        /// <summary>
        /// The settings come first: the other parts read them while they set up.
        /// </summary>
        public override void SetDefaultValues()
        {
            settings = New<SaveDataArkMechanicusSettings>();
            story = New<SaveDataArkMechanicusStory>();
            team = New<SaveDataArkMechanicusTeam>();
            tech = New<SaveDataArkMechanicusTech>();
            canticles = New<SaveDataCanticles>();
            tutorials = New<SaveDataTutorials>();
            resources = New<SaveDataResources>();
            battle = New<SaveDataBattleOptions>();
            gameStats = new StatsContainer();
            currentDeployment = null;
            deployments = new List<Deployment>();
        }

        public override void DataLoaded()
        {
            Loaded(ref settings);
            Loaded(ref story);
            Loaded(ref team);
            Loaded(ref tech);
            Loaded(ref canticles);
            Loaded(ref tutorials);
            Loaded(ref resources);
            Loaded(ref battle);
            if (gameStats == null) gameStats = new StatsContainer();
            if (deployments == null) deployments = new List<Deployment>();
        }

        /// <summary>
        /// Ends the tutorial of the story and every tutorial sequence of the ship.
        /// </summary>
        public void SkipTutorial()
        {
            story.SkipTutorial();
            tutorials.EndAll();
        }

        /// <summary>
        /// A new list of the canticles owned.
        /// </summary>
        public List<Canticle> GetUnlockedCanticles()
        {
            return canticles != null && canticles.owneds != null ? new List<Canticle>(canticles.owneds) : new List<Canticle>();
        }

        private static T New<T>() where T : SaveData, new()
        {
            T data = new T();
            data.SetDefaultValues();
            return data;
        }

        private static void Loaded<T>(ref T data) where T : SaveData, new()
        {
            if (data == null)
            {
                data = New<T>();
                return;
            }
            data.DataLoaded();
        }
    }
}
