using UnityEngine;

/// <summary>
/// An on-screen analog stick. The area is in touch coordinates, y up; GUI rects are y down.
/// </summary>
[System.Serializable]
public class TouchScreenVal
{
	public Rect area;

	public Vector2 OnTouchDirection(bool normalized)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Vector2 touch = Input.GetTouch(i).position;
			if (area.Contains(touch))
			{
				Vector2 direction = new Vector2((touch.x - area.center.x) / (area.width / 2), (touch.y - area.center.y) / (area.height / 2));
				return normalized ? direction.normalized : direction;
			}
		}
		return Vector2.zero;
	}

	public void Draw()
	{
		Rect box = new Rect(area.x, Screen.height - area.y - area.height, area.width, area.height);
		Vector2 knob = OnTouchDirection(false);
		GUI.Box(box, "");
		GUI.Box(new Rect(box.center.x + knob.x * area.width / 2 - 10, box.center.y - knob.y * area.height / 2 - 10, 20, 20), "");
	}
}
