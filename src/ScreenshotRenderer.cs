/*
 * Saves the screen as PNG files from coroutines that wait for end of frame, once rendering is
 * complete. Space saves "Screenshot.png" at twice the screen resolution via ScreenCapture.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenshotRenderer : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            StartCoroutine(TakeScreenShot("Screenshot.png"));
        }
    }

    public IEnumerator TakeScreenShotCo(string name, string subfolder)
    {
        yield return new WaitForEndOfFrame();
        subfolder = subfolder + "/";
        // Application.dataPath is the Assets folder in the editor, so "/../" puts PropsApproval
        // beside it; WriteAllBytes throws if the subfolder does not exist.
        string fullPath = Application.dataPath + "/../PropsApproval/" + subfolder + name + ".png";

        Texture2D screenImage = new Texture2D(Screen.width, Screen.height);
        screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenImage.Apply();
        byte[] imageBytes = screenImage.EncodeToPNG();
        File.WriteAllBytes(fullPath, imageBytes);

        yield return 0;
    }

    public IEnumerator TakeScreenShot(string name)
    {
        yield return 0;
        yield return new WaitForEndOfFrame();

        ScreenCapture.CaptureScreenshot(name, 2);
    }
}
