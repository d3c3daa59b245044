/*
 * Spins the shop sector's techpriest container around Y while the pointer is dragged horizontally.
 * Begin drag records the mouse x, and each drag event sets an absolute yaw from the distance
 * travelled since then. Both do nothing while UIArkMechanicus.IsLocked is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Mechanicus.ArkMechanicus.UI {
	public class UIArkMechShopDragHandler : MonoBehaviour,
	IBeginDragHandler, IDragHandler, IEndDragHandler {

		public float dragSpeedX = 600;
		
		private float startPosX;

		private GameObject rotatorHandler;

		private void Start() {
			rotatorHandler = ArkMechanicusManager.GetSector<ArkMechSectorShop>().techpriestContainer.gameObject;
		}

		void IBeginDragHandler.OnBeginDrag(PointerEventData eventData) {
			if (UIArkMechanicus.IsLocked) {
				return;
			}
			startPosX = Input.mousePosition.x;
		}
		
		void IDragHandler.OnDrag(PointerEventData eventData) {
			if (UIArkMechanicus.IsLocked) {
				return;
			}
			// A drag of dragSpeedX pixels to the left gives x = 1, a full 360° turn. For example,
			// 300 px left at the default 600 gives x = 0.5, which is 180°.
			float x = (startPosX - Input.mousePosition.x) / dragSpeedX;
			float angleY = 360 * x;
			// The yaw is replaced, not added to, so every drag measures from its own start point.
			rotatorHandler.transform.eulerAngles = new Vector3(0, angleY, 0);
		}
		
		void IEndDragHandler.OnEndDrag(PointerEventData eventData) {
			if (UIArkMechanicus.IsLocked) {
				return;
			}
		}
	}
}
