/*
 * Opens the settings window through the main menu's window manager when clicked.
 */
using Mechanicus.UI.Window;
using UnityEngine;

public class MainMenuSettings : MonoBehaviour {
  public void OnClick() => MainMenu.instance.windowManager.Open<UIWindowSettings>();
}
