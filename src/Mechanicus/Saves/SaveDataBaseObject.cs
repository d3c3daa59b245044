/*
 * Keeps a serialized table of assets and, when play mode starts, turns it into two lookups: one
 * from guid to asset and one from asset back to its table entry. Awake registers the component as
 * a static instance. The static Get, GetRef, Gets and GetRefObjectsCount methods all read that
 * instance, so they work only after some instance has run Awake. GetLogDataBase writes the
 * serialized list and both lookups out as text, with every missing object marked, to help trace a
 * reference that fails to resolve.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Mechanicus.Saves
{
    public class SaveDataBaseObject : MonoBehaviour
    {
        /// <summary>
        /// One table entry. guid is the key that Get resolves and refObj is the asset it maps to.
        /// path and type are only printed by the log dump, and type is also the one field GetRef
        /// fills in its placeholder entry.
        /// </summary>
        [Serializable]
        public class RefObject
        {
            public string path;

            public string type;

            public string guid;

            [SerializeField]
            public UnityEngine.Object refObj;
        }

        [SerializeField]
        private List<string> scriptableObjectsPath;

        /// <summary>
        /// The serialized source of truth. Awake rebuilds both dictionaries below from this list,
        /// because Unity does not serialize Dictionary fields.
        /// </summary>
        [SerializeField]
        [Sirenix.OdinInspector.DrawWithUnityAttribute]
        private List<RefObject> refObjects = new List<RefObject>();

        /// <summary>
        /// Guid-to-asset lookup used by Get and Gets. It is filled only by Awake in play mode, so
        /// outside play mode it stays empty.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> assetDataBase = new Dictionary<string, UnityEngine.Object>();

        /// <summary>
        /// Reverse lookup from an asset to its entry, used by GetRef. It is built from the same
        /// list, so each asset may appear there only once.
        /// </summary>
        private Dictionary<UnityEngine.Object, RefObject> assetDataBaseReversed = new Dictionary<UnityEngine.Object, RefObject>();

        /// <summary>
        /// Every Awake overwrites this. With several instances, the last one to wake is the one
        /// that all static calls use.
        /// </summary>
        private static SaveDataBaseObject Instance = null;

        private void Awake()
        {
            // This is assigned before the play-mode check. An instance that wakes outside play
            // mode therefore still becomes the static target, but its lookups stay empty.
            SaveDataBaseObject.Instance = this;
            if (Application.isPlaying)
            {
                this.Refresh(false);
                // Fresh dictionaries drop whatever an earlier Awake left behind, so the lookups
                // match only the current list.
                this.assetDataBase = new Dictionary<string, UnityEngine.Object>();
                this.assetDataBaseReversed = new Dictionary<UnityEngine.Object, RefObject>();
                foreach (RefObject current in this.refObjects)
                {
                    // Dictionary.Add throws on a repeated key. Two entries that share a guid, or
                    // the same asset listed twice (next line), stop the rebuild and leave the
                    // later entries out of both lookups.
                    this.assetDataBase.Add(current.guid, current.refObj);
                    this.assetDataBaseReversed.Add(current.refObj, current);
                }
            }
        }

        public static void LogDataBase()
        {
        }

        /// <summary>
        /// When no instance has woken yet, this returns an explanatory line instead of throwing.
        /// </summary>
        public static string GetLogDataBase()
        {
            string text = string.Empty;
            if (SaveDataBaseObject.Instance == null)
            {
                text += "SaveDataBaseObject Instance null\n";
                return text;
            }
            return SaveDataBaseObject.Instance.InternalGetLogDataBase();
        }

        private string InternalGetLogDataBase()
        {
            string text = string.Empty;
            if (this.refObjects == null)
            {
                text += "SaveDataBaseObject Instance.refObjects null\n";
                return text;
            }
            // Each section opens with its collection's count, so a gap between the list and the
            // lookups is easy to spot. For example, a list of 10 with only 9 guids shows that an
            // Add failed.
            text = text + "SaveDataBaseObject refObjects Count: " + this.refObjects.Count + " list:\n";
            foreach (RefObject current in this.refObjects)
            {
                if (current == null)
                {
                    text += "SaveDataBaseObject refObject null\n";
                }
                else if (current.refObj == null)
                {
                    // Unity's overloaded == also reports destroyed assets as null. Such entries
                    // are printed as HashCode null instead of calling GetHashCode on them.
                    text = text + "Guid: " + current.guid + " HashCode: null Object: " + current.refObj + " Path: " + current.path + "\n";
                }
                else
                {
                    text = string.Concat(new object[]
                    {
                        text,
                        "Guid: ",
                        current.guid,
                        " HashCode: ",
                        current.refObj.GetHashCode(),
                        " Object: ",
                        current.refObj,
                        " Path: ",
                        current.path,
                        "\n"
                    });
                }
            }
            text = text + "SaveDataBaseObject assetDataBase Count: " + this.assetDataBase.Count + " list:\n";
            foreach (KeyValuePair<string, UnityEngine.Object> current2 in this.assetDataBase)
            {
                if (current2.Value == null)
                {
                    text = text + "Guid: " + current2.Key + " HashCode: null Object: " + current2.Value + "\n";
                }
                else
                {
                    text = string.Concat(new object[]
                    {
                        text,
                        "Key Guid: ",
                        current2.Key,
                        " HashCode: ",
                        current2.Value.GetHashCode(),
                        " Object: ",
                        current2.Value,
                        "\n"
                    });
                }
            }
            text = text + "SaveDataBaseObject assetDataBaseReversed Count: " + this.assetDataBaseReversed.Count + " list:\n";
            foreach (KeyValuePair<UnityEngine.Object, RefObject> current3 in this.assetDataBaseReversed)
            {
                // The key and the value of a reversed pair can each be missing. Each combination
                // gets its own line format, and the branches below pick the one that matches.
                if (current3.Key == null && current3.Value == null)
                {
                    text += "SaveDataBaseObject assetDataBaseReversed null\n";
                }
                else if (current3.Key == null)
                {
                    if (current3.Value.refObj == null)
                    {
                        text = text + "Guid: " + current3.Value.guid + " HashCode: null Object: " + current3.Value.refObj + " Path: " + current3.Value.path + "\n";
                    }
                    else
                    {
                        text = string.Concat(new object[]
                        {
                            text,
                            "Guid: ",
                            current3.Value.guid,
                            " HashCode: ",
                            current3.Value.refObj.GetHashCode(),
                            " Object: ",
                            current3.Value.refObj,
                            " Path: ",
                            current3.Value.path,
                            "\n"
                        });
                    }
                }
                else if (current3.Value == null)
                {
                    text = string.Concat(new object[]
                    {
                        text,
                        "HashCode: ",
                        current3.Key.GetHashCode(),
                        " Object: ",
                        current3.Key,
                        "\n"
                    });
                }
                else
                {
                    text = string.Concat(new object[]
                    {
                        text,
                        "Key HashCode: ",
                        current3.Key.GetHashCode(),
                        " Key Object: ",
                        current3.Key,
                        "\nGuid: ",
                        current3.Value.guid,
                        " HashCode: ",
                        current3.Value.refObj.GetHashCode(),
                        " Object: ",
                        current3.Value.refObj,
                        " Path: ",
                        current3.Value.path,
                        "\n"
                    });
                }
            }
            return text;
        }

        private void Refresh(bool preview = false)
        {
        }

        /// <summary>
        /// Resolves a saved guid to its asset. An unknown guid logs an error and returns null
        /// instead of throwing, so callers must handle null.
        /// </summary>
        public static UnityEngine.Object Get(string guid)
        {
            UnityEngine.Object result;
            if (!SaveDataBaseObject.Instance.assetDataBase.TryGetValue(guid, out result))
            {
                Debug.LogError(typeof(SaveDataBaseObject) + " needs an object with the guid " + guid);
                return null;
            }
            return result;
        }

        /// <summary>
        /// Returns the table entry for an asset. For an unknown asset it logs an error and returns
        /// a new entry with only the type name set, leaving guid and path null, so the result is
        /// never null. obj must not be null, because Dictionary.TryGetValue throws on a null key.
        /// </summary>
        [NotNull]
        public static RefObject GetRef(UnityEngine.Object obj)
        {
            RefObject result;
            if (!SaveDataBaseObject.Instance.assetDataBaseReversed.TryGetValue(obj, out result))
            {
                Debug.LogError(string.Concat(new object[]
                {
                    typeof(SaveDataBaseObject),
                    " needs a guid for the object ",
                    obj,
                    " ",
                    obj.GetHashCode()
                }));
                result = new RefObject();
                result.type = obj.GetType().ToString();
            }
            return result;
        }

        /// <summary>
        /// A lazy sequence: the guid lookup is walked only when the caller enumerates it. Assets of
        /// type T or a derived type are yielded and all other assets are skipped.
        /// </summary>
        public static IEnumerable<T> Gets<T>() where T : ScriptableObject
        {
            IEnumerator<UnityEngine.Object> enumerator = SaveDataBaseObject.Instance.assetDataBase.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                UnityEngine.Object current = enumerator.Current;
                T t = current as T;
                if (t != null)
                {
                    yield return t;
                }
            }
        }

        /// <summary>
        /// Counts the serialized list rather than the lookups, so entries that failed to enter the
        /// dictionaries are still included.
        /// </summary>
        public static int GetRefObjectsCount()
        {
            return SaveDataBaseObject.Instance.refObjects.Count;
        }
    }
}
