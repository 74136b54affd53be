// Stand-in for the colour picker asset's HSBColor: hue, saturation, brightness and alpha, each 0..1,
// and their conversion to an RGB Color.
using UnityEngine;

[System.Serializable]
public struct HSBColor
{
	public float h, s, b, a;

	public Color ToColor()
	{
		return new Color(Channel(5), Channel(3), Channel(1), a);
	}

	float Channel(float n)
	{
		float k = (n + h * 6) % 6;
		return b - b * s * System.Math.Max(0, System.Math.Min(System.Math.Min(k, 4 - k), 1));
	}
}
