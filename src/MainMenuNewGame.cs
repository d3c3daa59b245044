/*
 * Button handler that asks the main menu to open the new-game window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuNewGame : MonoBehaviour {

    public void OnClick() {
        MainMenu.instance.OpenNewGame();
    }
}
