/*
 * Replaces the cursor with a texture whose hotspot is at its centre.
 */
using UnityEngine;

public class MouseController : MonoBehaviour
{
   
	public Texture2D cursorTexture;
	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = Vector2.zero;



	void Start()
	{
		// Integer division, so a 33-pixel-wide texture gives x 16.
		hotSpot = new Vector2(cursorTexture.width / 2, cursorTexture.height / 2);
		Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
	}

	void Update()
	{
		if (Input.GetButton("Fire1"))
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}


}
