/*
 * Editor button that darkens the attached Image by lowering its HSV value.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UIImageColorColor : MonoBehaviour {
	[Button]
	private void ReduceHSVValue(int value) {
		Image image = GetComponent<Image>();
		if(image == null) {
			return;
		}

		float h, s, v;
		Color.RGBToHSV(image.color, out h, out s, out v);
		// The value is given in 0–255 steps: 51 lowers v by 0.2.
		v -= value / (float)255;
		image.color = Color.HSVToRGB(h, s, v);
	}
}
