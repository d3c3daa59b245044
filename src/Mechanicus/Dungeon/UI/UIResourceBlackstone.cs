/*
 * Keeps a resource count and displays it through a cost handler. Add can play a particle effect
 * that flies from a viewport position to the scene's ParticleReceiver. One second after the call
 * it adds the amount and refreshes the display, and three seconds later it puts the effect object
 * back under this panel and hides it. The parameterless Initialize must run before Add with VFX,
 * since the position math uses the canvas it caches.
 */
using System.Collections;
using I2.Loc;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI {
	public class UIResourceBlackstone : MonoBehaviour, IUIElement {
		[SerializeField]
		private UIArkMechCostHandler costHandler;
		/// <summary>
		/// Current count, changed only by Initialize(int) and AddDelayed.
		/// </summary>
		private int quantity;
		Canvas canvas;
		RectTransform canvasRectTransform;
		[SerializeField]
		RectTransform fxAttractor;
		[SerializeField]
		ParticleAttractor particleAttractor;

		public void Initialize() {
			canvas = GetComponentInParent<Canvas>();
			canvasRectTransform = canvas.GetComponent<RectTransform>();
			fxAttractor.gameObject.SetActive(false);
		}

		public void Hide() {
			
		}

		/// <summary>
		/// Sets the count outright; separate from the IUIElement Initialize, which only caches the
		/// canvas.
		/// </summary>
		public void Initialize(int number) {
			quantity = number;
			costHandler.Initialize(quantity, false, true, false);
		}

		public void Add(Vector3 viewportPosition, int number, bool showVfx = false) {
			if (showVfx){
				var receiver = FindObjectOfType<ParticleReceiver>();
				if (receiver != null){
					particleAttractor.target = receiver.transform;
					if (particleAttractor.target != null){
						fxAttractor.gameObject.SetActive(true);
						// Viewport coordinates run 0 to 1; subtracting half the canvas size
						// measures from its center. On a 1920x1080 canvas, viewport (0.75, 0.5)
						// becomes (480, 0).
						var viewportPos = new Vector3(viewportPosition.x*canvasRectTransform.sizeDelta.x - canvasRectTransform.sizeDelta.x * .5f, viewportPosition.y*canvasRectTransform.sizeDelta.y - canvasRectTransform.sizeDelta.y * .5f, 0);
						// Reparented to the canvas root so the anchored position is in canvas
						// space; AddDelayed moves it back under this object.
						fxAttractor.transform.SetParent(canvasRectTransform);
						fxAttractor.GetComponent<RectTransform>().anchoredPosition3D = viewportPos;
						receiver.gameObject.SafePlayOneShotAttached("event:/SFX/M_FX_Gain_de_DATA_on_Screen");
						receiver.ShowFx();
					}
				}
			}
			// The count is raised whether or not the effect played.
			StartCoroutine(AddDelayed(number));
		}

		IEnumerator AddDelayed(int number){
			// The count changes one second after Add; overlapping calls each add their own amount
			// in their own coroutine.
			yield return new WaitForSeconds(1f);
			gameObject.SafePlayOneShotAttached("event:/UI/M_UI_Iteration");
			quantity += number;
			costHandler.Initialize(quantity, false, true, false);
			yield return new WaitForSeconds(3f);
			fxAttractor.transform.SetParent(transform);
			fxAttractor.gameObject.SetActive(false);
		}
	}
}
