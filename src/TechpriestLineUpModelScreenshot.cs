/*
 * Screenshots each child of container alone. All children are hidden first; then each one is
 * shown, given half a second, saved as a PNG named from its TextMeshPro text, and hidden again.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

public class TechpriestLineUpModelScreenshot : MonoBehaviour
{
    public Transform container;

    private IEnumerator Start()
    {
        foreach (Transform item in container)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform child in container)
        {
            child.gameObject.SetActive(true);

            // Every child needs a TextMeshPro below it, or reading txt.text throws.
            TextMeshPro txt = child.GetComponentInChildren<TextMeshPro>();
            string tpName = txt.text.Trim();
            if (!Directory.Exists(Application.persistentDataPath + "/TechpriestWeapons"))
            {
                Directory.CreateDirectory(Application.persistentDataPath + "/TechpriestWeapons");
            }

            yield return new WaitForSeconds(.5f);

            ScreenCapture.CaptureScreenshot("techpriest" + tpName + ".png");

            // ScreenCapture saves at end of frame, so waiting a frame keeps this child visible in
            // the image.
            yield return 0;

            child.gameObject.SetActive(false);
        }
    }
}
