using Mechanicus.ArkMechanicus.UI;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

/// <summary>
/// Pauses a timeline while the story dialog plays, then resumes it.
/// </summary>
public class TimelineStory : MonoBehaviour
{
    public StoryDialog storyDialog;
    public PlayableDirector playableDirector;

    /// <summary>
    /// Runs the messages and calls back when the story is done.
    /// </summary>
    public StoryManager storyManager;

    public TimelineStory()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Pauses first, so the timeline does not advance while the story plays.
    /// </summary>
    void OnEnable()
    {
        playableDirector.Pause();
        storyManager.StartStory(storyDialog.messages, OnFinishStory);
    }

    /// <summary>
    /// Called by the story manager when every message has been shown.
    /// </summary>
    private void OnFinishStory()
    {
        playableDirector.Resume();
    }
}
