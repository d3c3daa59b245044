using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// A speaker of the story: its portrait, the voice played while its lines scroll and, for mission
/// givers, the sound of its mission window. The asset's name is the localization term of the
/// character's name.
/// </summary>
[CreateAssetMenu(menuName = "Story/Character")]
public class Character : SerializedScriptableObject
{
    [BoxGroup("Portrait")]
    public Sprite portrait;
    [BoxGroup("Portrait")]
    public Material matPortrait;
    /// <summary>
    /// Used instead of matPortrait where the character speaks through the noosphere; null when it
    /// has none.
    /// </summary>
    [BoxGroup("Portrait")]
    public Material matPortraitNoosphere;

    /// <summary>
    /// Seconds a sentence stays before the next one starts.
    /// </summary>
    [BoxGroup("Voice")]
    public float soundDelay = 1f;
    /// <summary>
    /// Sentences up to this length use the short voice lines, up to mediumSentenceLength the
    /// medium ones, longer ones the long ones.
    /// </summary>
    [BoxGroup("Voice")]
    public int shortSentenceLength = 40;
    [BoxGroup("Voice")]
    public int mediumSentenceLength = 100;
    [BoxGroup("Voice"), FMODUnity.EventRef]
    public List<string> sfxDialogShort = new List<string>();
    [BoxGroup("Voice"), FMODUnity.EventRef]
    public List<string> sfxDialogMedium = new List<string>();
    [BoxGroup("Voice"), FMODUnity.EventRef]
    public List<string> sfxDialogLong = new List<string>();

    [BoxGroup("Mission"), FMODUnity.EventRef]
    public string sfxMissionOpened;

    /// <summary>
    /// A voice line fitting the length of the sentence, picked at random; when that length has no
    /// line, the nearest shorter list, then any list, is used. Null when the character has no voice
    /// line at all.
    /// </summary>
    public string GetDialogEvent(int sentenceLength)
    {
        List<string> events;
        if (sentenceLength <= shortSentenceLength)
        {
            events = PickFirstFilled(sfxDialogShort, sfxDialogMedium, sfxDialogLong);
        }
        else if (sentenceLength <= mediumSentenceLength)
        {
            events = PickFirstFilled(sfxDialogMedium, sfxDialogShort, sfxDialogLong);
        }
        else
        {
            events = PickFirstFilled(sfxDialogLong, sfxDialogMedium, sfxDialogShort);
        }

        if (events == null)
        {
            return null;
        }

        return events[Random.Range(0, events.Count)];
    }

    private static List<string> PickFirstFilled(params List<string>[] lists)
    {
        foreach (List<string> list in lists)
        {
            if (list != null && list.Count > 0)
            {
                return list;
            }
        }

        return null;
    }
}
