using UnityEngine;

/// Holds the picked color: its children are told it on Start, and the hue bar sets its hue.
public class ColorPicker : MonoBehaviour {

	public HSBColor color;

	void Start() {
		BroadcastMessage("SetColor", color);
	}

	void SetHue(float h) {
		color.h = h;
		SendMessage("OnColorChange", color);
	}

}
