/*
 * When enabled, plays the localized message through the progressive text component on txtMessage,
 * then deactivates its own GameObject once that component raises OnEnd.
 */
using Mechanicus.ArkMechanicus.UI;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using ZenveVik.Utils.I2Localization;

public class CutsceneMessage : MonoBehaviour
{
    public string message;
    public TextMeshProUGUI txtMessage;

    public CutsceneMessage()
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
    private void OnEnable()
    {
        this.txtMessage.GetComponent<UIArkMechProgressiveTextMeshPro>().OnEnd += OnEnd;

        this.StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        // Launch is deferred by one frame, and the message term goes through TranslateAndFormat
        // with no arguments.
        yield return null;
        this.txtMessage.GetComponent<UIArkMechProgressiveTextMeshPro>().Launch(I2LocalizationManager.TranslateAndFormat(message, new object[0]));
    }
    /// <summary>
    /// Removing the handler here matches the subscription in OnEnable, so repeated enable and
    /// disable cycles never stack OnEnd handlers.
    /// </summary>
    private void OnDisable()
    {
        this.txtMessage.GetComponent<UIArkMechProgressiveTextMeshPro>().OnEnd -= OnEnd;
    }

    void OnEnd()
    {
        gameObject.SetActive(false);
    }
}
