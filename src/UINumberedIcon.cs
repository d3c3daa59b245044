/*
 * Shows a number in a Text label, white when active and red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINumberedIcon : MonoBehaviour
{
    public Text number;

    // -------------------------------------------------------------------------
    public void Setup(int number, bool active)
    {
        this.number.text = number.ToString();

        if (active)
            this.number.color = Color.white;
        else
            this.number.color = Color.red;
    }
}
