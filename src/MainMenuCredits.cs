/*
 * Button handler that opens the credits window through the main menu's shared instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCredits : MonoBehaviour {

    public void OnClick() {
        MainMenu.instance.windowManager.Open<Mechanicus.UI.Window.UIWindowCredits>();
    }
}
