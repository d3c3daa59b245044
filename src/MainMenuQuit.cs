/*
 * Button handler that quits the application when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuQuit : MonoBehaviour {

    public void OnClick() {
        Application.Quit();
    }
}
