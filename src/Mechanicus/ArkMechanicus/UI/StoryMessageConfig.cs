/*
 * Holds a float per language, read by GetSentenceFactor for the current I2 localization language.
 * The dictionary is copied into a list of key/value structs before serialization and rebuilt from
 * that list after deserialization. The list is therefore what stores the data in the asset.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Utils.I2Localization;
using I2.Loc;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    [CreateAssetMenu(menuName = "Story/Config")]
    public class StoryMessageConfig : SerializedScriptableObject, ISerializationCallbackReceiver
    {
        public Dictionary<string, float> languageSentenceLength;

        [Serializable]
        public struct StoryMessageSerializedConfig
        {
            public string key;
            public float value;

            public StoryMessageSerializedConfig(string key, float value)
            {
                this.key = key;
                this.value = value;
            }
        }

        [SerializeField] private List<StoryMessageSerializedConfig> serializedConfig = new List<StoryMessageSerializedConfig>();

        public float GetSentenceFactor()
        {
            string language = LocalizationManager.CurrentLanguage;
            // A language with no entry in the dictionary throws KeyNotFoundException.
            return languageSentenceLength[language];
        }

        protected override void OnBeforeSerialize()
        {
            base.OnBeforeSerialize();
            // A fresh list is built each time, so entries removed from the dictionary do not
            // remain in the serialized copy.
            serializedConfig = new List<StoryMessageSerializedConfig>();

            foreach(var keyValue in languageSentenceLength)
            {
                serializedConfig.Add(new StoryMessageSerializedConfig(keyValue.Key, keyValue.Value));
            }
        }

        protected override void OnAfterDeserialize()
        {
            base.OnAfterDeserialize();

            // Dictionary.Add throws if the list holds the same language key twice.
            languageSentenceLength = new Dictionary<string, float>();

            foreach(var keyValue in serializedConfig)
            {
                languageSentenceLength.Add(keyValue.key, keyValue.value);
            }
        }
    }
}
