/*
 * Loads the colour picker scene, drags its handle with the simulated mouse, and checks the hue,
 * the handle's place and the hex label.
 */
using UnityEngine;
using Xunit;

public class ColorPickerTests
{
	static ColorPicker DragToTheMiddle()
	{
		Scenes.ColorPickerScene();
		Engine.Run(1);
		Assert.Equal(-1f, GameObject.Find("Handle").transform.position.x, 3);
		// A press at x 320, then a move 80 to the right to x 400, must take the handle from x -1
		// to 0 and the hue to 0.5.
		Input.mousePosition = new Vector3(320, 240, 0);
		Input.mouseButton = true;
		Engine.Run(1);
		Input.mousePosition = new Vector3(400, 240, 0);
		Engine.Run(1);
		return GameObject.Find("ColorPicker").GetComponent<ColorPicker>();
	}

	[Fact]
	public void TheHandleStartsAtTheHueAndADragSetsThePickersHue()
	{
		Assert.Equal(0.5f, DragToTheMiddle().color.h, 3);
		Assert.Equal(0f, GameObject.Find("Handle").transform.position.x, 3);
	}

	[Fact]
	public void TheReceiverShowsThePickedColourAsHexBesideThePicker()
	{
		DragToTheMiddle();
		Assert.Equal("#00FFFF", GUI.drawn[0].text);
		Assert.Equal(new Rect(530, 240, 100, 100), GUI.drawn[0].rect);
	}
}
