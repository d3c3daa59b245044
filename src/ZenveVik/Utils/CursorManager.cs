/*
 * Swaps the cursor texture while the left mouse button is held and restores the default on
 * release, with the hotspot at the texture's top-left corner.
 */
using UnityEngine;

namespace ZenveVik.Utils
{
	public class CursorManager : MonoBehaviour
	{
		public Texture2D cursorDefault;
		public Texture2D cursorDown;

		void Start()
		{
			
        }

		void Update()
        {
			if(Input.GetMouseButtonDown(0))
            {
                Cursor.SetCursor(cursorDown, Vector2.zero, CursorMode.Auto);
            }
            if (Input.GetMouseButtonUp(0))
            {
                Cursor.SetCursor(cursorDefault, Vector2.zero, CursorMode.Auto);
            }
		}
	}
}
