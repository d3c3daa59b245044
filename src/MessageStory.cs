using Mechanicus.ArkMechanicus.UI;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Playables;

using UnityEngine.SceneManagement;

/// <summary>
/// Passes the first story message to the cutscene message and shows it.
/// </summary>
public class MessageStory : MonoBehaviour
{
    public StoryDialog storyDialog;
    public CutsceneMessage cutsceneMessage;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Needs at least one message; an empty list throws here.
    /// </summary>
    void OnEnable()
    {
        // Assigned before activation, because CutsceneMessage reads the text one frame after its
        // OnEnable.
        cutsceneMessage.message = storyDialog.messages[0].text;
        cutsceneMessage.gameObject.SetActive(true);
    }
}
