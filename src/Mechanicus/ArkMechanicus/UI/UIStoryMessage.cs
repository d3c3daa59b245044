/*
 * Shows a story dialog box with a portrait, an upper-cased translated speaker name and message
 * text that the text component reveals progressively, optionally voiced with FMOD event instances.
 * Setup is a coroutine: it fills the box, plays the opening animation (Begin) on the first message
 * or a short portrait refocus (Focus) on later ones, then launches the text. With a character and
 * oneSoundEventOnly set, the sentence events are hooked, so OnSentenceBegin starts SentenceDelay,
 * which plays a dialog sound and resumes the text after the character's soundDelay. Validate stops
 * sounds and coroutines and raises OnValidate, while End hides everything and clears isDisplayed
 * so the next Setup replays the opening.
 */
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Utils.Fmod;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Dungeon.Data.Libraries;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.UI
{
  public class UIStoryMessage : MonoBehaviour
  {
    #region STORY_MESSAGE_SETTINGS
    public GameObject msgContainer;

    /// <summary>
    /// True from Begin until End; Setup uses it to choose the full opening animation or the shorter
    /// Focus.
    /// </summary>
    private bool isDisplayed;

    public Image imgPortraitBorder;

    private Character character;

    [SerializeField] private TextMeshProUGUI nameComponent;

    public CanvasGroup txtContinue;

    public UIArkMechProgressiveTextMeshPro text;

    public Image arrowContinue;

    public Image portraitImage;

    public event Action OnValidate;
    #endregion

    private Coroutine messageCoroutine;

    /// <summary>
    /// Set by Setup and cleared by Validate, so a second Validate for the same message returns
    /// early and raises nothing.
    /// </summary>
    private bool active;

    public event Action onStartReading;

    /// <summary>
    /// Reported by InProgress; true from Setup and each sentence start, false at sentence end and
    /// after DirectDisplay, Clean or End.
    /// </summary>
    private bool inProgress;

    /// <summary>
    /// Started sound instances, newest on top; Clean, DirectDisplay, Validate and OnDestroy pop and
    /// stop them all.
    /// </summary>
    private Stack<FmodEventInstance> currentInstances = new Stack<FmodEventInstance>();

    #region MONOBEHAVIOUR
    private void Start()
    {
      // The box starts hidden; Setup activates it again.
      gameObject.SetActive(false);
      isDisplayed = false;
    }

    private void OnEnable()
    {
      text.OnEnd += OnEnd;
      ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
      // Applied at once so the prompt matches the controller already in use, not only after a
      // later change.
      OnControllerTypeChange(ControllerManager.GetControllerType());
    }

    private void OnDisable()
    {
      text.OnEnd -= OnEnd;
      ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
    }

    private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE obj)
    {
      if (txtContinue == null)
      {
        return;
      }

      // The current type is read from ControllerManager rather than from the argument.
      if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
      {
        txtContinue.GetComponent<TextMeshProUGUI>().text = I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.PressToContinue);
        txtContinue.alpha = 1.0f;
      }
      else
      {
        // Alpha is left as it is here; OnSentenceBegin and OnSentenceEnd set it for mouse users.
        txtContinue.GetComponent<TextMeshProUGUI>().text = I2LocalizationManager.Format(ScriptLocalization.UI.ClickToContinue);
      }
    }

    private void OnDestroy()
    {
      while (currentInstances.Count > 0)
      {
        currentInstances.Pop().Stop();
      }
    }
    #endregion

    public void Clean()
    {
      text.Clear();
      character = null;
      inProgress = false;
      while(currentInstances.Count > 0)
      {
        currentInstances.Pop().Stop(2.0f);
      }
    }

    public IEnumerator Setup(string name, string message, Sprite portrait, Character character, bool oneSoundEventOnly, bool showArrowContinue, bool oneSentence = false)
    {
      OnControllerTypeChange(ControllerManager.GetControllerType());

      // Reference comparison made before the field is overwritten; for the same speaker Focus
      // skips the portrait fade.
      bool sameCharacter = this.character == character;
      this.character = character;

      currentInstances.Clear();
      active = true;
      inProgress = true;

      if(showArrowContinue == true && arrowContinue != null)
      {
        arrowContinue.gameObject.SetActive(true);

        arrowContinue.color = new Color(arrowContinue.color.r, arrowContinue.color.g, arrowContinue.color.b, 1.0f);
        arrowContinue.DOKill();
        // The arrow is forced opaque, then tweened to transparent over 0.5 s and back, looping
        // forever (-1); the DOKill before it keeps repeated Setup calls from stacking loops.
        arrowContinue.DOBlendableColor(new Color(arrowContinue.color.r, arrowContinue.color.g, arrowContinue.color.b, 0.0f), 0.5f).SetLoops(-1, LoopType.Yoyo);
      }
            
      portraitImage.gameObject.SetActive(true);
      portraitImage.preserveAspect = true; 
      // A null portrait keeps the sprite already shown.
      portraitImage.sprite = portrait ?? portraitImage.sprite;
      portraitImage.material = character != null ? character.matPortrait : null;
      nameComponent.text = name.TranslateAndFormat().ToUpper();
      msgContainer.SetActive(true);
      text.Clear();
      // Handlers are removed here and added back only in the voiced branch, so they never run
      // twice or linger for an unvoiced message.
      text.OnSentenceBegin -= OnSentenceBegin;
      text.OnSentenceEnd -= OnSentenceEnd;
      text.SetupTest(message);
      gameObject.SetActive(true);
      // The first message waits for Begin (1 s), later ones for Focus (0.5 s), before any text is
      // launched.
      if (!isDisplayed)
      {
        yield return StartCoroutine(Begin(sameCharacter));
      }
      else
      {
        yield return StartCoroutine(Focus(sameCharacter));
      }

      // For example, with no character or with oneSoundEventOnly false, the whole message runs
      // without sentence handlers.
      if(character == null || oneSoundEventOnly == false)
      {
        text.stopOnSentence = false;
        text.Launch(message);
        yield break;
      }
      else
      {
        // oneSentence true turns stopOnSentence off.
        text.stopOnSentence = !oneSentence;
        text.OnSentenceBegin += OnSentenceBegin;
        text.OnSentenceEnd += OnSentenceEnd;
        text.Launch(message);
      }
    }

    public void PushSound(string eventName)
    {
      if (string.IsNullOrEmpty(eventName))
      {
        return;
      }

      FmodEventInstance instance = new FmodEventInstance(eventName);
      instance.Start();
      currentInstances.Push(instance);
    }

    private void OnSentenceBegin(int sentenceLength)
    {
      inProgress = true;
      OnControllerTypeChange(ControllerManager.GetControllerType());
      if (txtContinue != null)
      {
        if(ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
        {
          txtContinue.alpha = 1.0f;
        }
        else
        {
          txtContinue.alpha = 0.0f;
        }
      }

      if (character == null)
      {
        // With no character there is no voice to wait for, so the text is resumed at once.
        text.Continue();
        return;
      }

      // The handle is kept so Validate knows a sentence delay was started and must halt
      // coroutines.
      messageCoroutine = StartCoroutine(SentenceDelay(character.soundDelay, sentenceLength));
    }

    private void OnSentenceEnd()
    {
      inProgress = false;
      if (txtContinue != null)
      {
        txtContinue.alpha = 1.0f;
      }
    }

    private void OnEnd()
    {
      if(txtContinue != null)
      {
        txtContinue.gameObject.SetActive(true);
      }
    }

    private IEnumerator SentenceDelay(float time, int sentenceLength)
    {
      // Only sentences longer than 5 get a sound; a length of 3 just waits soundDelay and
      // continues.
      if(sentenceLength > 5)
      {
        string eventName = character.GetDialogEvent(sentenceLength);
        if(eventName != null && eventName.Length > 1)
        {
          // A null or one-character event name pushes nothing, and the top instance started next
          // may then be one pushed earlier by PushSound.
          currentInstances.Push(new FmodEventInstance(eventName));
        }
        if(currentInstances.Count > 0)
        {
          currentInstances.Peek().Start();
        }
      }
      // The wait happens whether or not a sound was played.
      yield return new WaitForSeconds(time);
      text.Continue();
    }

    public void DirectDisplay()
    {
      while (currentInstances.Count > 0)
      {
        currentInstances.Pop().Stop(2.0f);
      }

      text.DirectDisplay();
      inProgress = false;
    }

    public void Validate()
    {
      // Ignored while the box is inactive or after the message was already validated.
      if (gameObject.activeInHierarchy == false || active == false)
      {
        return;
      }

      if (text == null)
      {
        return;
      }

      while (currentInstances.Count > 0)
      {
        currentInstances.Pop().Stop(2.0f);
      }

      // Stops this component's coroutines and the text component's reveal as well.
      if (messageCoroutine != null)
      {
        StopAllCoroutines();
        StopCoroutine(messageCoroutine);
        text.StopAllCoroutines();
      }
      active = false;

      if(OnValidate != null)
      {
        OnValidate();
      }
    }
    
    private IEnumerator Focus(bool sameCharacter)
    {
      if (sameCharacter == false)
      {
        portraitImage.color = new Color(1f, 1f, 1f, 0.25f);
        portraitImage.DOKill();
        portraitImage.DOFade(1f, 0.2f);
      }

      yield return new WaitForSeconds(0.5f);
      // onStartReading is one-shot: it is cleared after firing, so listeners must subscribe again
      // for each message.
      if (onStartReading != null)
      {
        onStartReading();
        onStartReading = null;
      }
    }

    private IEnumerator Begin(bool sameCharacter)
    {
      // Setup only calls Begin when isDisplayed is false; this guard covers any other caller.
      if (isDisplayed)
      {
        yield return 0;
        yield break;
      }
      isDisplayed = true;
      nameComponent.gameObject.SetActive(false);
      portraitImage.gameObject.SetActive(true);
      imgPortraitBorder.gameObject.SetActive(true);
      portraitImage.color = new Color(1f, 1f, 1f, 0f);
      imgPortraitBorder.transform.localScale = new Vector3(0f, 0.1f, 1f);
      imgPortraitBorder.transform.DOKill();
      portraitImage.DOKill();
      nameComponent.DOKill();
      // The border grows from a sliver (0, 0.1) to a horizontal line in 0.2 s, then to full height
      // in 0.2 s, then the portrait fades in over 0.2 s and the name over 0.25 s, about 0.85 s in
      // all, inside the 1 s wait below.
      imgPortraitBorder.transform.DOScale(new Vector3(1f, 0.1f, 1f), 0.2f).OnComplete( () =>
      {
          imgPortraitBorder.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
          {
              portraitImage.DOFade(1f, 0.2f).OnComplete(() =>
              {
                  nameComponent.gameObject.SetActive(true);
                  nameComponent.DOFade(1f, 0.25f);
              });
          });
      });
      yield return new WaitForSeconds(1.0f);

      if (onStartReading != null)
      {
        onStartReading();
        onStartReading = null;
      }

    }

    public void ResetContext()
    {
      GameContextSystem.ResetContexts(true);
    }

    public void End()
    {
      // Stops Setup, Begin, Focus and SentenceDelay before tweens are killed and the widgets
      // hidden.
      StopAllCoroutines();
      if (arrowContinue != null)
      {
        arrowContinue.DOKill();
        arrowContinue.gameObject.SetActive(false);
      }

      // Cleared so the next Setup plays the opening animation again.
      isDisplayed = false;
      inProgress = false;
      portraitImage.sprite = null;
      portraitImage.color = Color.black;
      portraitImage.gameObject.SetActive(true);
      msgContainer.SetActive(false);
      nameComponent.DOKill();
      portraitImage.DOKill();
      imgPortraitBorder.transform.DOKill();
      nameComponent.gameObject.SetActive(false);
      portraitImage.gameObject.SetActive(false);
      imgPortraitBorder.gameObject.SetActive(false);
      // Cleared so the next Setup never counts as the same character.
      character = null;
    }
    public bool InProgress()
    {
      return inProgress;
    }
  }
}
