using UnityEngine;

/// Operates on X axis between left and right.
public class ColorHuePicker : MonoBehaviour {

	void SetColor(HSBColor color) {
		// The hue becomes the drag point's x, and OnDrag sends x back as the hue.
		SendMessage("SetDragPoint", new Vector3(color.h, 0, 0));
	}

	void OnDrag(Vector3 point) {
		transform.parent.BroadcastMessage("SetHue", point.x);
	}

}
