using UnityEngine;

/// <summary>
/// Debug helper that draws a ray with a four-line arrowhead, either as editor gizmos or as Debug
/// lines.
/// </summary>
public static class DrawArrow
{
	/// <summary>
	///   <para>Draws an arrow for OnDrawGizmos.</para>
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="direction"></param>
	/// <param name="arrowHeadLength"></param>
	/// <param name="arrowHeadAngle"></param>
	/// <param name="arrowPosition"></param>
	public static void ForGizmo(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f, float arrowPosition = 0.5f) {
		// Passes the current Gizmos.color through, so a colour set by the caller beforehand is
		// kept.
		ForGizmo(pos, direction, Gizmos.color, arrowHeadLength, arrowHeadAngle, arrowPosition);
	}

	/// <summary>
	///   <para>Draws an arrow for OnDrawGizmos.</para>
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="direction"></param>
	/// <param name="color"></param>
	/// <param name="arrowHeadLength"></param>
	/// <param name="arrowHeadAngle"></param>
	/// <param name="arrowPosition"></param>
	public static void ForGizmo(Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f, float arrowPosition = 0.5f) {
		// Gizmos.color is global state and stays set after this returns, so later gizmo draws use
		// this colour too.
		Gizmos.color = color;
		Gizmos.DrawRay(pos, direction);
		DrawArrowEnd(true, pos, direction, color, arrowHeadLength, arrowHeadAngle, arrowPosition);
	}

	/// <summary>
	///   <para>Draws an arrow for Debug.DrawRay.</para>
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="direction"></param>
	/// <param name="arrowHeadLength"></param>
	/// <param name="arrowHeadAngle"></param>
	/// <param name="arrowPosition"></param>
	public static void ForDebug(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f, float arrowPosition = 0.5f) {
		ForDebug(pos, direction, Color.white, arrowHeadLength, arrowHeadAngle, arrowPosition);
	}

	/// <summary>
	///   <para>Draws an arrow for Debug.DrawRay.</para>
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="direction"></param>
	/// <param name="color"></param>
	/// <param name="arrowHeadLength"></param>
	/// <param name="arrowHeadAngle"></param>
	/// <param name="arrowPosition"></param>
	public static void ForDebug(Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f, float arrowPosition = 0.5f) {
		Debug.DrawRay(pos, direction, color);
		DrawArrowEnd(false, pos, direction, color, arrowHeadLength, arrowHeadAngle, arrowPosition);
	}

	private static void DrawArrowEnd(bool gizmos, Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f, float arrowPosition = 0.5f) {
		// Four head lines, each arrowHeadLength long and pointing back along the direction: tilted
		// up, down, left and right by arrowHeadAngle degrees.
		Vector3 vector = Quaternion.LookRotation(direction) * Quaternion.Euler(arrowHeadAngle, 0f, 0f) * Vector3.back * arrowHeadLength;
		Vector3 vector2 = Quaternion.LookRotation(direction) * Quaternion.Euler(0f - arrowHeadAngle, 0f, 0f) * Vector3.back * arrowHeadLength;
		Vector3 vector3 = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, arrowHeadAngle, 0f) * Vector3.back * arrowHeadLength;
		Vector3 vector4 = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 0f - arrowHeadAngle, 0f) * Vector3.back * arrowHeadLength;
		// Head position along the ray: pos (0,0,0), direction (0,0,4), arrowPosition 0.5 puts the
		// head at (0,0,2); 1 puts it on the tip.
		Vector3 vector5 = pos + direction * arrowPosition;
		if (gizmos) {
			Gizmos.color = color;
			Gizmos.DrawRay(vector5, vector);
			Gizmos.DrawRay(vector5, vector2);
			Gizmos.DrawRay(vector5, vector3);
			Gizmos.DrawRay(vector5, vector4);
		}
		else {
			// Debug lines last one frame by default, so this has to be called every frame for the
			// arrow to stay visible.
			Debug.DrawRay(vector5, vector, color);
			Debug.DrawRay(vector5, vector2, color);
			Debug.DrawRay(vector5, vector3, color);
			Debug.DrawRay(vector5, vector4, color);
		}
	}
}
