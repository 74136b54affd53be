using UnityEngine;

// Listens to events from the color picker.
public class ExampleColorReceiver : MonoBehaviour {

	private Color color;

	void OnColorChange(HSBColor color) {
		// Convert us to RGBA color.
		this.color = color.ToColor();
	}

	void OnGUI() {
		Rect pixelRect = Camera.mainCamera.pixelRect;

		// Place us next to the color picker.
		Rect rect = new Rect(
			pixelRect.center.x + pixelRect.height/6 + 50,
			pixelRect.center.y,
			100,100
		);
		GUI.Label(
			rect,
			"#"
			+ ToHex(color.r) + ToHex(color.g) + ToHex(color.b)
		);
	}

	string ToHex(float n) {
		// A 0 to 1 channel is scaled and truncated to two hex digits, e.g. 0.5 gives 127, which is
		// "7F".
		return ((int)(n * 255)).ToString("X").PadLeft(2, '0');
	}
}
