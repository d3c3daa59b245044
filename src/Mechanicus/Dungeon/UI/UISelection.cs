/*
 * Draws a drag-selection rectangle and picks the player's active, alive units inside it. Show with
 * two screen points stores the corners. While the object is active, OnGUI draws the filled
 * rectangle with a border of width 3 on every GUI pass, and GetPlayersSelected tests each unit
 * against the same corners. The test builds viewport-space bounds whose depth spans the near to
 * far clip planes, so a unit counts only when it is inside the rectangle and in front of the
 * camera within that range.
 */
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    public class UISelection : MonoBehaviour, IUIElement
    {
        public Color borderColor;
		public Color fillColor;
		private RectTransform objectTransform;
		private Vector2 startPos;
		private Vector2 endPos;
		private Rect pos;

        public void Initialize()
		{
			// Resets the corners so no earlier drag carries over.
			startPos = Vector2.zero;
			endPos = Vector2.zero;
			pos = Rect.zero;
		}

		public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
		}
		
		public void Show(Vector2 startPos, Vector2 endPos)
		{
			gameObject.SetActive(true);
			this.startPos = startPos;
			this.endPos = endPos;
		}

		public IList<INodeControllable> GetPlayersSelected()
		{
			IList<INodeControllable> controllablesSelected = new List<INodeControllable>();
			// Each active, alive unit of the player is tested on its own, and the list keeps the
			// order they come in.
			foreach(INodeControllable controllable in SearchINodeControllableFactory.GetAllActiveAlive(DungeonManager.GetMechanicus().GetPlayer()))
			{
				if(IsWithinSelectionBounds(controllable.Get().gameObject))
				{
					controllablesSelected.Add(controllable);
				}
			}
			return controllablesSelected;
		}

		private void OnGUI()
		{
			pos = ZenveVik.Utils.UI_Utils.GetScreenRect(startPos, endPos);
			ZenveVik.Utils.UI_Utils.DrawScreenRect(pos, fillColor);
			ZenveVik.Utils.UI_Utils.DrawScreenRectBorder(pos, 3, borderColor);
		}

		public static Bounds GetViewportBounds(Camera camera, Vector3 screenPosition1, Vector3 screenPosition2)
		{
			Vector3 v1 = Camera.main.ScreenToViewportPoint(screenPosition1);
			Vector3 v2 = Camera.main.ScreenToViewportPoint(screenPosition2);
			// Min and Max sort the corners, so a drag in any direction gives the same box. For
			// example, (0.8, 0.2) and (0.3, 0.6) give min (0.3, 0.2) and max (0.8, 0.6).
			Vector3 min = Vector3.Min(v1, v2);
			Vector3 max = Vector3.Max(v1, v2);
			// Viewport z is distance from the camera, so depth is bounded by the clip planes.
			min.z = camera.nearClipPlane;
			max.z = camera.farClipPlane;

			Bounds bounds = new Bounds();
			bounds.SetMinMax(min, max);
			return bounds;
		}

		public bool IsWithinSelectionBounds(GameObject gameObject)
		{
			Camera cam = Camera.main;
			Bounds viewportBounds = GetViewportBounds(cam, startPos, endPos);
			// Only the transform position is tested, so a unit counts when its pivot is inside the
			// box, whatever the size of its model.
			return viewportBounds.Contains(cam.WorldToViewportPoint(gameObject.transform.position));
		}
    }
}
