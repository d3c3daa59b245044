/*
 * Asset holding an ordered list of story messages, created from the Story/Dialog menu.
 */
using System.Collections.Generic;
using ZenveVik.Utils;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(menuName = "Story/Dialog")]
public class StoryDialog : SerializedScriptableObject
{
    [ShowInInspector]
    public List<Mechanicus.ArkMechanicus.UI.StoryManager.StoryMessage> messages = new List<Mechanicus.ArkMechanicus.UI.StoryManager.StoryMessage>();
}
