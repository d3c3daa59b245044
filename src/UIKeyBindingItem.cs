/*
 * Row of the key-binding screen that captures a new keyboard key for one game action. A click
 * opens the capture dialog and starts listening, and Update then checks every key each frame and
 * binds the first one pressed. If another action already uses that key, the binding is left as it
 * was and the optional already-used window is shown. The static aKeyIsWaiting is shared by every
 * row and marks that a capture is open.
 */
using UnityEngine;
using TMPro;
using Mechanicus.Config;

public class UIKeyBindingItem : MonoBehaviour
{
    public static bool aKeyIsWaiting = false;
    [SerializeField]
    bool isListening;
    [SerializeField]
    RectTransform ButtonDialog;
    [SerializeField]
    GameConfigKeyBinding.GameAction gameAction;
    [SerializeField]
    TMP_Text keyLabel;
    [System.NonSerialized]
    public Mechanicus.UI.Window.UIWindowManager windowManager;
    [System.NonSerialized]
    public GameObject windowAlreadyUse;

    void OnEnable()
    {
        SetKeyLabel();
        CloseDialog();


        if(windowAlreadyUse != null)
        windowAlreadyUse.SetActive(false);
    }

    void OnValidate()
    {
        // Editor hook that finds the label on a child object named Key.
        keyLabel = transform.Find("Key").GetComponent<TMP_Text>();
    }

    void OnDisable()
    {
        // A capture still open when the window closes ends here, else the row would take a key
        // unseen once the window opens again.
        if (isListening) aKeyIsWaiting = false;
        isListening = false;
        CloseDialog();
    }

    public void SetKeyLabel()
    {
        keyLabel.text = GameConfigKeyBinding.Get(gameAction).ToString();
    }

    public void OnPointerClick()
    {
        isListening = true;
        aKeyIsWaiting = true;
        OpenDialog();
    }

    private void OpenDialog()
    {
        ButtonDialog.gameObject.SetActive(true);
    }

    private void CloseDialog()
    {
        ButtonDialog.gameObject.SetActive(false);
    }

    void Update()
    {
        if (!isListening) return;

        foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode)))
        {
            // Mouse buttons, joystick inputs and Escape are never bound; mouse and joystick keys
            // are recognized by their enum name containing Mouse or Joystick.
            if (kcode.ToString().Contains("Mouse") || kcode.ToString().Contains("Joystick")) continue;
            if (kcode == KeyCode.Escape) continue;

            if (Input.GetKeyDown(kcode))
            {
                // A key that is already bound ends the capture without any change, so the label
                // shows the old key again.
                if(GameConfigKeyBinding.HasKeyCode(kcode))
                {

                    if(windowAlreadyUse != null)
                    {
                        isListening = false;
                        aKeyIsWaiting = false;
                        SetKeyLabel();
                        CloseDialog();
                        windowAlreadyUse.SetActive(true);
                    }
                    else
                    {
                        isListening = false;
                        aKeyIsWaiting = false;
                        SetKeyLabel();
                        CloseDialog();
                    }

                    return;
                }

                GameConfigKeyBinding.SetKeyCode(gameAction, kcode, true);
                isListening = false;
                aKeyIsWaiting = false;
                SetKeyLabel();
                CloseDialog();
                break;
            }
        }
    }

}
