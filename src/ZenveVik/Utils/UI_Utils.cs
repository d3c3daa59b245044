using UnityEngine;

namespace ZenveVik.Utils
{
	/// <summary>
	/// Screen rectangles drawn with the immediate-mode GUI, such as a drag selection.
	/// </summary>
	public static class UI_Utils
	{
		/// <summary>
		/// The rectangle between two screen points (bottom-left origin), in GUI coordinates
		/// (top-left origin), whatever the order of the points.
		/// </summary>
		public static Rect GetScreenRect(Vector3 screenPosition1, Vector3 screenPosition2)
		{
			screenPosition1.y = Screen.height - screenPosition1.y;
			screenPosition2.y = Screen.height - screenPosition2.y;
			Vector3 topLeft = Vector3.Min(screenPosition1, screenPosition2);
			Vector3 bottomRight = Vector3.Max(screenPosition1, screenPosition2);
			return Rect.MinMaxRect(topLeft.x, topLeft.y, bottomRight.x, bottomRight.y);
		}

		public static void DrawScreenRect(Rect rect, Color color)
		{
			GUI.color = color;
			GUI.DrawTexture(rect, Texture2D.whiteTexture);
			GUI.color = Color.white;
		}

		/// <summary>
		/// The four edges of the rectangle, each thickness pixels wide, inside it.
		/// </summary>
		public static void DrawScreenRectBorder(Rect rect, float thickness, Color color)
		{
			DrawScreenRect(new Rect(rect.xMin, rect.yMin, rect.width, thickness), color);
			DrawScreenRect(new Rect(rect.xMin, rect.yMin, thickness, rect.height), color);
			DrawScreenRect(new Rect(rect.xMax - thickness, rect.yMin, thickness, rect.height), color);
			DrawScreenRect(new Rect(rect.xMin, rect.yMax - thickness, rect.width, thickness), color);
		}
	}
}
