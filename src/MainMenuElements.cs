using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each child is one menu entry holding a single TextMeshPro label, revealed in order by Display.
/// </summary>
[RequireComponent(typeof(VerticalLayoutGroup))]
public class MainMenuElements : MonoBehaviour
{
    public GameObject rolloverBg;
    private bool started;
    public GameObject uiMainMenuBlocker;
    void Awake() {
        rolloverBg.SetActive(false);
        uiMainMenuBlocker.SetActive(true);

        foreach (Text t in transform.GetComponentsInChildren<Text>(true)) {
            t.gameObject.SetActive(false); // los oculta
        }
    }

    public IEnumerator Display()
    {
        // Make every label transparent first, so entries not yet reached stay invisible while
        // earlier ones animate.
        foreach (Transform child in transform) {
            
            TextMeshProUGUI text = child.GetComponentInChildren<TextMeshProUGUI>(true);
            text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
        }
        



        foreach (Transform child in transform)
        {

            TextMeshProUGUI text = child.GetComponentInChildren<TextMeshProUGUI>(true);
            text.gameObject.SetActive(true);
            text.transform.localPosition -= new Vector3(50f, 0f, 0f); //move them  toward the left
            text.transform.DOLocalMoveX(0f, 0.5f);            //y lo mueve hacia su posicion original, de haceer la escalera

            text.DOColor(new Color(text.color.r, text.color.g, text.color.b, 1f), 1.5f);

            // Labels start 0.15 seconds apart; with five entries the last begins after 0.6
            // seconds.
            yield return new WaitForSeconds(0.15f);
        }
        uiMainMenuBlocker.SetActive(false);         // y desopues, quita la pesta;a negra

        yield return new WaitForSeconds(0.5f);
        rolloverBg.SetActive(true);

        // So that we don't show the background before the elements are loaded (1s later)
        Image rolloverBgImage  = rolloverBg.GetComponentInChildren<Image>();
        rolloverBgImage.color = new Color(rolloverBgImage.color.r, rolloverBgImage.color.g, rolloverBgImage.color.b, 0);
        rolloverBgImage.DOColor(new Color(rolloverBgImage.color.r, rolloverBgImage.color.g, rolloverBgImage.color.b, 0.1254902f), 1f); // 32/255 is the alpha to match Avatar background
        yield return new WaitForSeconds(1f);
    }
}
