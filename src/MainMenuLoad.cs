/*
 * Button handler that opens the load-game window through MainMenu.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuLoad : MonoBehaviour {
    public void OnClick() {
        MainMenu.instance.windowManager.Open<Mechanicus.UI.Window.UIWindowLoadGame>();
    }
}
